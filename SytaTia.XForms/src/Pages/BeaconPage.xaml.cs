/*
 * A page whose content and layout come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeaconPage : ContentPage
    {
        public BeaconPage()
        {
            InitializeComponent();
        }
    }
}
