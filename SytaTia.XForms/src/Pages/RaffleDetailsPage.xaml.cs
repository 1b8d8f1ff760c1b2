/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML, with no logic of its
 * own.
 */
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RaffleDetailsPage : ContentPage
    {
        public RaffleDetailsPage()
        {
            // Builds the XAML-declared controls, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
