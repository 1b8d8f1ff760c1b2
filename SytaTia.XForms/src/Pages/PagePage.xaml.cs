/*
 * Keeps local file navigation inside the web view and hands other URLs to the device's opener.
 */
using Xamarin.Forms;

namespace SytaTia.XForms.Pages
{
    public partial class PagePage : ContentPage
    {
        public PagePage()
        {
            InitializeComponent();

            this.contentWebView.Navigating += (s, e) =>
            {
                if (e.Url.Contains("file://"))
                {
                    return;
                }

                System.Uri.TryCreate(e.Url, System.UriKind.Absolute, out var outUri);

                if (Device.OS != TargetPlatform.WinPhone)
                {
                    if (outUri != null)
                    {
                        Device.OpenUri(outUri);
                    }
                }

                // Cancelled even when parsing failed and nothing was opened.
                e.Cancel = true;
            };
        }
    }
}
