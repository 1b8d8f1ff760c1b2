/*
 * Page whose layout comes from its XAML, which is compiled at build time because of the
 * XamlCompilation attribute.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SytaTia.XForms.Controls;

namespace SytaTia.XForms.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ButtonPage : ContentPage, INotifyPropertyChanged
	{
		public ButtonPage ()
		{
			// Builds the XAML-defined elements; must run before any code uses them.
			InitializeComponent ();
		}
		protected override void OnAppearing ()
		{
			// Does nothing beyond the base page's appearing behaviour.
			base.OnAppearing ();
		}
	}
}
