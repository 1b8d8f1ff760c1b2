/*
 * Code-behind for another content page with build-time compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorPage : ContentPage
	{
		public ErrorPage()
		{
			// Creates the page's XAML-declared content.
			InitializeComponent();
		}
	}
}
