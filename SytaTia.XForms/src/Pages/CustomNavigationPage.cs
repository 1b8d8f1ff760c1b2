/*
 * Navigation page with a bar in the configured primary color and white text when built with a root
 * page.
 */
using Xamarin.Forms;

namespace SytaTia.XForms.Pages
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage()
        {
        }

        public CustomNavigationPage(Page content) : base(content)
        {
            BarBackgroundColor = Services.Config.PrimaryColor();
            BarTextColor = Color.White;
        }
    }
}
