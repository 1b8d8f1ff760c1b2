using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BookingRoomPage : ContentPage
	{
		public BookingRoomPage() {
			// Builds the XAML controls; bindings stay inactive until BindingContext is set.
			InitializeComponent();
		}
	}
}
