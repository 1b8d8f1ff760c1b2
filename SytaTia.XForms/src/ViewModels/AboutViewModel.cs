/*
 * Holds no state or commands of its own; all of its behaviour comes from ViewModelBase.
 */
using Xamarin.Forms;


namespace SytaTia.XForms.ViewModels
{
	internal class AboutViewModel : ViewModelBase
	{

		public AboutViewModel()
		{
		}
	}
}
