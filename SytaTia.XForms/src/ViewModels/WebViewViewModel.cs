/*
 * When the page is opened, copies Title and Url from the WebViewViewModelNavigationParameter into
 * bindable properties, each raising its change; navigationData must be of that type, or the cast
 * throws.
 */
using System.Threading.Tasks;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A web page in the app.
    /// </summary>
    public class WebViewViewModel : ViewModelBase
    {
        string url;
        string pageTitle;

        public string Url { get => url; set { url = value; RaisePropertyChanged(() => Url); } }
        public string PageTitle { get => pageTitle; set { pageTitle = value; RaisePropertyChanged(() => PageTitle); } }

        public override Task InitializeAsync(object navigationData)
        {
            var page = (WebViewViewModelNavigationParameter)navigationData;
            PageTitle = page.Title;
            Url = page.Url;
            return Task.CompletedTask;
        }
    }
}
