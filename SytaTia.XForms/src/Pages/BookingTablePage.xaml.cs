/*
 * Xamarin.Forms page whose XAML layout is compiled at build time; it adds no behaviour beyond
 * construction.
 */
using SytaTia.Models.Std;
using SytaTia.XForms.Services;
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookingTablePage : ContentPage
    {
        public BookingTablePage()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
