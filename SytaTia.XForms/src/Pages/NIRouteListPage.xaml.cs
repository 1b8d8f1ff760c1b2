/*
 * Xamarin.Forms page whose content comes entirely from its XAML, which is compiled at build time.
 */
using SytaTia.XForms.Behaviors;
using SytaTia.XForms.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NIRouteListPage : ContentPage {
        public NIRouteListPage()
        {
            // Creates the content declared in XAML; without this call the page stays empty.
            this.InitializeComponent();
        }
    }
}
