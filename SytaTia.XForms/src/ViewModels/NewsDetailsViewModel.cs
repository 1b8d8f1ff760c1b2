/*
 * Loads one news item by the string id given as navigation data and exposes it for binding; a null
 * result throws a LoadException with a not-found message. Tapping a news item opens the listing it
 * belongs to through BelongsToId.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A news item, event or offer; its listing's name opens the listing.
    /// </summary>
    public class NewsDetailsViewModel : ViewModelBase
    {
        NewsViewModel item;

        public NewsViewModel Item { get => item; set { item = value; RaisePropertyChanged(() => Item); } }

        public ICommand ItemTappedCommand => new Command<NewsViewModel>(async news =>
            await NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = news.BelongsToId }));

        public override async Task InitializeAsync(object navigationData)
        {
            Item = await ApiClient.GetNews((string)navigationData) ?? throw new LoadException("Diese Meldung wurde nicht gefunden.");
        }
    }
}
