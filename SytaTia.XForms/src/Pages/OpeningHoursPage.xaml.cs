/*
 * Code-behind for a XAML-compiled page; its constructor only builds the controls declared in the
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpeningHoursPage : ContentPage
    {
        public OpeningHoursPage()
        {
            InitializeComponent();
        }
    }
}
