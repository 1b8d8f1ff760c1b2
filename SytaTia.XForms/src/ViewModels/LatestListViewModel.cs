/*
 * InitializeAsync loads the app's name from the settings as the Title, then refreshes.
 * RefreshAsync starts an empty list and loads the first page. LoadMoreAsync fetches the next
 * PageSize cards, using the number of cards already held as the skip, and appends them. hasMore,
 * shared by the appearing command's check and by LoadMoreAsync, decides whether more loading is
 * allowed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// The home page: the app's activity stream, a page at a time; the next page loads when the
    /// last card appears, until a page comes back short.
    /// </summary>
    public class LatestListViewModel : ViewModelBase
    {
        public const int PageSize = 10;

        ObservableCollection<CardViewModel> activityStreamItems = new ObservableCollection<CardViewModel>();
        bool isRefreshing;
        bool hasMore = true;
        string title;

        public string Title
        {
            get => title;
            set
            {
                title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public ObservableCollection<CardViewModel> ActivityStreamItems
        {
            get => activityStreamItems;
            set
            {
                activityStreamItems = value;
                RaisePropertyChanged(() => ActivityStreamItems);
            }
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public ICommand RefreshActivityStreamCommand => new Command(async () => await RefreshAsync());
        /// <summary>
        /// The can-execute check limits loading to the last card while hasMore holds; for example,
        /// with 20 cards shown, only the 20th card triggers a load.
        /// </summary>
        public ICommand ItemAppearingCommand => new Command<CardViewModel>(async item => await LoadMoreAsync(), item => hasMore && item != null && item == ActivityStreamItems.LastOrDefault());
        public ICommand ItemSelectedCommand => new Command<CardViewModel>(async card => await OpenCardAsync(card));

        public override async Task InitializeAsync(object navigationData)
        {
            Title = (await ApiClient.GetNativeAppSettings())?.Name;
            await RefreshAsync();
        }

        async Task RefreshAsync()
        {
            IsRefreshing = true;
            // Replacing the collection resets Count to 0, so the following load asks for skip 0.
            ActivityStreamItems = new ObservableCollection<CardViewModel>();
            hasMore = true;
            await LoadMoreAsync();
            IsRefreshing = false;
        }

        async Task LoadMoreAsync()
        {
            IsBusy = true;
            try
            {
                // The skip is the number of cards already held: after two full pages it asks for
                // skip 20, take 10.
                var stream = await ApiClient.GetActivityStream(ActivityStreamItems.Count, PageSize);
                var cards = stream?.Cards ?? new System.Collections.Generic.List<CardViewModel>();
                foreach (var card in cards)
                {
                    ActivityStreamItems.Add(card);
                }
                // A full page of 10 keeps paging on. A short page of 7, or none when the stream
                // comes back missing, stops it.
                hasMore = cards.Count == PageSize;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
