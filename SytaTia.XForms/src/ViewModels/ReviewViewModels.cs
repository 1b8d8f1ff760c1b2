/*
 * ReviewListViewModel takes a ReviewListViewModelNavigationParameter, loads the listing's reviews
 * through ApiClient.GetReviews and hands the same parameter to ReviewCreateViewModel when a review
 * is composed. ReviewCreateViewModel keeps only its ListingId and rejects a blank name, e-mail or
 * text with an alert. Otherwise it posts the review, shows a thank-you alert and navigates back.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>The listing whose reviews are shown or written.</summary>
    public class ReviewListViewModelNavigationParameter
    {
        public string ListingId { get; set; }
        public string ListingName { get; set; }
    }

    /// <summary>
    /// A listing's published reviews, newest first; the toolbar writes a new one.
    /// </summary>
    public class ReviewListViewModel : ViewModelBase
    {
        ReviewListViewModelNavigationParameter listing;
        ObservableCollection<ReviewViewModel> list = new ObservableCollection<ReviewViewModel>();

        public string PageTitle => listing?.ListingName;
        public ObservableCollection<ReviewViewModel> List { get => list; set { list = value; RaisePropertyChanged(() => List); RaisePropertyChanged(() => IsResultsEmpty); } }
        /// <summary>
        /// Stays false while IsBusy is set, so the empty hint is not shown during loading; it turns
        /// true only once loading has finished with zero reviews.
        /// </summary>
        public bool IsResultsEmpty => !IsBusy && List.Count == 0;

        public ICommand ItemSelectedCommand => new Command(() => { });
        /// <summary>
        /// Passes the same parameter object on, which ReviewCreateViewModel.InitializeAsync casts
        /// back to read ListingId.
        /// </summary>
        public ICommand ComposeReviewCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(ReviewCreateViewModel), listing));

        public override async Task InitializeAsync(object navigationData)
        {
            // navigationData must be a ReviewListViewModelNavigationParameter: another type makes
            // the cast throw, and null would throw at ListingId below.
            listing = (ReviewListViewModelNavigationParameter)navigationData;
            RaisePropertyChanged(() => PageTitle);
            IsBusy = true;
            List = new ObservableCollection<ReviewViewModel>(await ApiClient.GetReviews(listing.ListingId));
            IsBusy = false;
            // Needed because IsResultsEmpty depends on IsBusy: the List setter raised it while
            // IsBusy was still true, so only this raise reports the final value.
            RaisePropertyChanged(() => IsResultsEmpty);
        }
    }

    /// <summary>
    /// Writing a review: name, e-mail and text are required; the portal publishes it once it is
    /// approved.
    /// </summary>
    public class ReviewCreateViewModel : ViewModelBase
    {
        string listingId;
        string autor;
        string mail;
        string text;
        /// <summary>
        /// A review whose rating is left untouched is posted with a rating of 5.
        /// </summary>
        uint rating = 5;

        public string Autor { get => autor; set { autor = value; RaisePropertyChanged(() => Autor); } }
        public string Mail { get => mail; set { mail = value; RaisePropertyChanged(() => Mail); } }
        public string Text { get => text; set { text = value; RaisePropertyChanged(() => Text); } }
        public uint Rating { get => rating; set { rating = value; RaisePropertyChanged(() => Rating); } }

        public ICommand SubmitReviewCommand => new Command(async () => await SubmitAsync());

        public override Task InitializeAsync(object navigationData)
        {
            listingId = ((ReviewListViewModelNavigationParameter)navigationData).ListingId;
            return Task.CompletedTask;
        }

        async Task SubmitAsync()
        {
            // Whitespace-only input counts as missing; Rating is not checked.
            if (string.IsNullOrWhiteSpace(Autor) || string.IsNullOrWhiteSpace(Mail) || string.IsNullOrWhiteSpace(Text))
            {
                await DialogService.ShowAlertAsync("Bitte geben Sie Ihren Namen, Ihre E-Mailadresse und einen Text ein.", "Fehler", "OK");
                return;
            }
            await ApiClient.PostReview(listingId, new ReviewViewModel { Name = Autor, Autor = Autor, Mail = Mail, Text = Text, Rating = Rating });
            await DialogService.ShowAlertAsync("Vielen Dank! Ihre Bewertung erscheint, sobald sie geprüft ist.", "Bewerten", "OK");
            // Runs only after the thank-you alert's task completes; if PostReview throws, neither
            // the alert nor the navigation happens.
            await NavigationService.NavigateBackAsync();
        }
    }
}
