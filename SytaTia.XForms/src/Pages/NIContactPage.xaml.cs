/*
 * Xamarin.Forms page whose layout is defined in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NIContactPage : ContentPage
    {
        public NIContactPage()
        {
            // Creates the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
