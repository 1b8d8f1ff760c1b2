using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;
using System;
using Xamarin.Forms;
using SytaTia.Models.Std;

namespace SytaTia.XForms.Pages
{
	public partial class Master : MasterDetailPage
	{
        public Master()
		{
			// Must run first; it creates TabbedMaster, which SetPageTitle writes to.
			InitializeComponent ();

			// Set the page title per this app's instance.
			SetPageTitle();
		}

		/// <summary>
		/// async void: the constructor doesn't wait, so the page shows before the title is set, and
		/// exceptions here aren't observable by callers.
		/// </summary>
		public async void SetPageTitle()
        {
			var apiRes = await ApiClient.GetNativeAppSettings();

			// Set the title.
			TabbedMaster.Title = apiRes.Name;
		}
	}
}
