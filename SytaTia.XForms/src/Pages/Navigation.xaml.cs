/*
 * Content page whose layout comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Navigation : ContentPage
	{	
		public Navigation ()
		{
			// Builds the controls declared in the XAML.
			InitializeComponent ();
		}
	}
}
