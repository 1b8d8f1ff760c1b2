/*
 * Shows either a paged list of a category's listings or, in latest mode, one page of
 * activity-stream cards; InitializeAsync picks the mode once from the navigation parameter. In
 * list mode every load goes through LoadListingsAsync. A skip of 0 (first load, sort change,
 * filter apply or clear) replaces the rows and the filter set with the server's. A nonzero skip,
 * fired when the last row appears, appends the next page. The server's total in count decides
 * whether more pages remain, and the map command turns the rows loaded so far into pins.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Services;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A category's listings (filter, sort, a page at a time), or in latest mode the newest cards
    /// of one kind.
    /// </summary>
    public class ListingListViewModel : ViewModelBase
    {
        /// <summary>
        /// Used both for listing pages and for the single activity-stream request; with 20, the
        /// second page is requested with skip 20 once the twentieth row appears.
        /// </summary>
        public const int PageSize = 20;

        ListingListViewModelNavigationParameter parameter;
        /// <summary>
        /// Total of matching listings as reported by the last page, compared with Listings.Count to
        /// stop paging; it becomes 0 when the response is null.
        /// </summary>
        int count;
        string categoryTitle;
        string categoryId;
        bool showFilter;
        bool showListings;
        bool showLatest;
        bool noResults;
        KeyValuePair<string, string> selectedSortOption;
        /// <summary>
        /// Replaced by the server's filters on every reload from row 0 and sent back with each
        /// request, so the user's Selected choices reach the server.
        /// </summary>
        ObservableCollection<Filter> filter = new ObservableCollection<Filter>();
        ObservableCollection<ListingListViewItem> listings = new ObservableCollection<ListingListViewItem>();
        ObservableCollection<CardViewModel> activityStreamItems = new ObservableCollection<CardViewModel>();

        public ListingListViewModel()
        {
            // The field is set directly, bypassing the setter, so the first load is sorted by
            // "name" without starting a reload here.
            selectedSortOption = SortOptions[0];
        }

        public string CategoryTitle { get => categoryTitle; set { categoryTitle = value; RaisePropertyChanged(() => CategoryTitle); } }
        public string CategoryId { get => categoryId; set { categoryId = value; RaisePropertyChanged(() => CategoryId); } }
        public bool ShowFilter { get => showFilter; set { showFilter = value; RaisePropertyChanged(() => ShowFilter); } }
        public bool ShowListings { get => showListings; set { showListings = value; RaisePropertyChanged(() => ShowListings); } }
        public bool ShowLatest { get => showLatest; set { showLatest = value; RaisePropertyChanged(() => ShowLatest); } }
        public bool NoResults { get => noResults; set { noResults = value; RaisePropertyChanged(() => NoResults); } }
        public ObservableCollection<Filter> Filter { get => filter; set { filter = value; RaisePropertyChanged(() => Filter); } }
        public ObservableCollection<ListingListViewItem> Listings { get => listings; set { listings = value; RaisePropertyChanged(() => Listings); } }
        public ObservableCollection<CardViewModel> ActivityStreamItems { get => activityStreamItems; set { activityStreamItems = value; RaisePropertyChanged(() => ActivityStreamItems); } }

        /// <summary>Sort keys of the portal with their German names.</summary>
        public List<KeyValuePair<string, string>> SortOptions { get; } = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("name", "Name"),
            new KeyValuePair<string, string>("distance", "Entfernung"),
            new KeyValuePair<string, string>("rating", "Bewertung"),
        };

        /// <summary>Picking another order loads the list anew in that order.</summary>
        public KeyValuePair<string, string> SelectedSortOption
        {
            get => selectedSortOption;
            set
            {
                // A default pair (null key) or re-picking the current key only updates the
                // binding; only a real change reloads, e.g. going from "name" to "distance"
                // reloads from row 0.
                var changed = value.Key != null && value.Key != selectedSortOption.Key;
                selectedSortOption = value;
                RaisePropertyChanged(() => SelectedSortOption);
                if (changed)
                {
                    LoadListingsAsync(0);
                }
            }
        }

        /// <summary>
        /// Reloading from row 0 also replaces Filter with what the server returns for the new
        /// selection.
        /// </summary>
        public ICommand LoadFilterCommand => new Command(async () => await LoadListingsAsync(0));
        public ICommand ClearFilterCommand => new Command(async () =>
        {
            foreach (var item in Filter)
            {
                // Every filter's selection is set to null before the reload, so the request
                // carries no choices.
                item.Selected = null;
            }
            await LoadListingsAsync(0);
        });
        public ICommand ToggleFilterCommand => new Command(() => ShowFilter = !ShowFilter);
        public ICommand ItemSelectedCommand => new Command<ListingListViewItem>(async item =>
            await NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = item.Id }));
        public ICommand ActivityStreamItemSelectedCommand => new Command<CardViewModel>(async card => await OpenCardAsync(card));

        /// <summary>The last row's appearing loads the next page, while rows are left.</summary>
        public ICommand ItemAppearingCommand => new Command<ListingListViewItem>(
            async item => await LoadListingsAsync(Listings.Count),
            item => item != null && item == Listings.LastOrDefault() && Listings.Count < count);

        /// <summary>
        /// Pins come only from rows loaded so far, not from the full count; each gets Index "0",
        /// which MapViewModel treats as a pin that opens its listing.
        /// </summary>
        public ICommand ShowOnMapCommand => new Command(async () =>
            await NavigationService.NavigateToAsync(typeof(MapViewModel), Listings.Select(l => new FittedPin
            {
                Id = l.Id,
                Index = "0",
                Label = l.Name,
                Address = l.StreetZipCity,
                Type = PinType.Place,
                Position = new Position(l.Latitude, l.Longitude)
            }).ToList()));

        public override async Task InitializeAsync(object navigationData)
        {
            // The data must be a ListingListViewModelNavigationParameter, otherwise the cast
            // throws.
            parameter = (ListingListViewModelNavigationParameter)navigationData;
            CategoryTitle = parameter.CategoryTitle;
            CategoryId = parameter.CategoryId;
            // Latest mode loads one page of cards and returns early, so ShowListings stays false
            // and the listing paging never runs.
            if (parameter.ListType == ListType.Latest)
            {
                ShowLatest = true;
                IsBusy = true;
                var stream = await ApiClient.GetActivityStream(0, PageSize, parameter.ItemType);
                // A null stream or null Cards gives an empty collection, which then sets
                // NoResults.
                ActivityStreamItems = new ObservableCollection<CardViewModel>(stream?.Cards ?? new List<CardViewModel>());
                NoResults = ActivityStreamItems.Count == 0;
                IsBusy = false;
                return;
            }
            ShowListings = true;
            await LoadListingsAsync(0);
        }

        /// <summary>Loads from row skip on; from 0 the list and its filters start anew.</summary>
        async Task LoadListingsAsync(int skip)
        {
            IsBusy = true;
            try
            {
                // The current Filter and sort key go with every page request, so appended pages
                // follow the same criteria as the first.
                var page = await ApiClient.GetListingList(CategoryId, Filter, SelectedSortOption.Key, skip, PageSize);
                count = page?.Count ?? 0;
                // From row 0 the old rows are dropped and the filters replaced; any later page
                // only appends.
                if (skip == 0)
                {
                    Listings = new ObservableCollection<ListingListViewItem>();
                    Filter = page?.Filter ?? new ObservableCollection<Filter>();
                }
                foreach (var item in page?.Items ?? Enumerable.Empty<ListingListViewItem>())
                {
                    Listings.Add(item);
                }
                // Counts all loaded rows, so an empty appended page after earlier rows does not
                // set NoResults.
                NoResults = Listings.Count == 0;
            }
            finally
            {
                // The busy flag is reset even when the request throws; the exception still reaches
                // the caller.
                IsBusy = false;
            }
        }
    }
}
