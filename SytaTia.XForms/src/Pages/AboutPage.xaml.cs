/*
 * Code-behind for a Xamarin.Forms page that only builds its content from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Creates the XAML-declared elements, which stay unset until this call runs.
            InitializeComponent();
        }
    }
}
