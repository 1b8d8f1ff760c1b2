using System.Threading.Tasks;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A content page of the portal (page, imprint, contact) shown as HTML; the menu entry or the
    /// card names it.
    /// </summary>
    public class PageViewModel : ViewModelBase
    {
        string pageTitle;
        string html;

        public string PageTitle { get => pageTitle; set { pageTitle = value; RaisePropertyChanged(() => PageTitle); } }
        public string Html { get => html; set { html = value; RaisePropertyChanged(() => Html); } }

        public override async Task InitializeAsync(object navigationData)
        {
            var id = navigationData is Menu menu ? menu.ItemId : (string)navigationData;
            var page = await ApiClient.GetPage(id) ?? throw new LoadException("Diese Seite wurde nicht gefunden.");
            PageTitle = page.Title;
            Html = page.Html;
        }
    }
}
