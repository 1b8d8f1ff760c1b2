/*
 * Code-behind for a XAML page; its constructor only builds the compiled markup.
 */
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NIRoutePage : ContentPage
	{
		public NIRoutePage()
		{
			InitializeComponent();
		}
	}
}
