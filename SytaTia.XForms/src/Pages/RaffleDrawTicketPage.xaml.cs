/*
 * A Xamarin.Forms content page whose whole layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RaffleDrawTicketPage : ContentPage
    {
        public RaffleDrawTicketPage()
        {
            // Builds the controls declared in XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
