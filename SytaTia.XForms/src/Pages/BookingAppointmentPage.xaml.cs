/*
 * Shows a Xamarin.Forms page whose XAML is compiled at build time via the class attribute.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookingAppointmentPage : ContentPage
    {
        public BookingAppointmentPage()
        {
            // Builds the page from XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
