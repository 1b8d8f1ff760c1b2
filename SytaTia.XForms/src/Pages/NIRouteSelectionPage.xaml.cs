/*
 * Code-behind for a XAML-compiled page whose constructor does nothing beyond building the controls
 * declared in its markup.
 */
using SytaTia.XForms.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NIRouteSelectionPage : ContentPage
    {
        public NIRouteSelectionPage()
        {
            InitializeComponent();
        }
    }
}
