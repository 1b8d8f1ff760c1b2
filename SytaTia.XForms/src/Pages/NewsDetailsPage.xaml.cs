/*
 * Builds a Xamarin.Forms news details page from its compiled XAML, first hiding the navigation bar
 * when running on Android.
 */
using SytaTia.Models;
using SytaTia.XForms.ViewModels;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetailsPage : ContentPage
    {
        public NewsDetailsPage()
        {
            // Other platforms keep the navigation bar, which is shown by default.
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();

        }
    }
}
