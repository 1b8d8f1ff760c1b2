/*
 * Code-behind that only loads the page's layout from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage()
        {
            this.InitializeComponent();
        }
    }
}
