/*
 * Exercises reviews and bookings on listing pages, each test starting from a fresh boot and
 * opening a listing by id through the navigation service. The review test checks the list's rows
 * down to their labels and star icons, then the validation and the submission of a new review,
 * which reaches the portal unapproved. The booking theory runs one listing per booking kind
 * through the same form, first with the e-mail missing and then completed, and checks the request
 * the portal stores.
 */
using System.Linq;
using SytaTia.Portal;
using SytaTia.XForms.Pages;
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace SytaTia.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, which they need because they share
    /// one app and one portal data store.
    /// </summary>
    [Collection("app")]
    public class ReviewBookingTests
    {
        /// <summary>
        /// Navigating by id skips the home feed, and the wait holds until the listing has loaded so
        /// callers can use its commands at once.
        /// </summary>
        static ListingViewModel OpenListing(string id)
        {
            Ui.Boot();
            Ui.Eventually(() => Ui.Current is HomePage);
            SytaTia.XForms.Services.Locator.Resolve<SytaTia.XForms.Services.INavigationService>()
                .NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = id });
            Ui.Eventually(() => Ui.Current is ListingPage && Ui.Vm<ListingViewModel>().Listing != null);
            return Ui.Vm<ListingViewModel>();
        }

        [Fact]
        public void Reviews_list_the_approved_ones_and_a_written_review_waits_for_approval()
        {
            OpenListing("l1").ListReviewCommand.Execute(null);
            // Waiting for a count of two also waits for the asynchronous load to finish, so the
            // later assertions see a full list.
            Ui.Eventually(() => Ui.Current is ReviewListPage && Ui.Vm<ReviewListViewModel>().List.Count == 2);
            var reviews = Ui.Vm<ReviewListViewModel>();
            Assert.Equal(new[] { "Ben", "Anna" }, reviews.List.Select(r => r.Autor));
            Assert.False(reviews.IsResultsEmpty);
            // The first templated row of the list view is read directly to check what the cell
            // template renders, not only what the view model holds.
            var row = ((ViewCell)Ui.Current.FindByName<ListView>("listView").TemplatedItems[0]).View;
            var texts = Ui.Labels(row);
            Assert.Contains("Sehr gut", texts);
            // The expected date is formatted with the machine's short date pattern, so the test
            // follows whatever culture it runs under.
            Assert.Contains(new System.DateTime(2026, 10, 5, 12, 0, 0).ToString("d"), texts);
            // Four filled star icons in the row's first stack layout show that the rating is drawn
            // as that many stars.
            Assert.Equal(4, row.LogicalChildren.OfType<StackLayout>().First().Children.OfType<Plugin.Iconize.IconImage>().Count(i => i.Icon == "md-star"));

            reviews.ComposeReviewCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is ReviewCreatePage);
            var compose = Ui.Vm<ReviewCreateViewModel>();
            compose.Autor = "Dora";
            compose.Text = "Toller Kaffee.";
            // The count is taken before submitting so the later check proves that exactly one
            // review was added.
            var before = PortalServer.Data.Apps[0].Reviews.Count;
            compose.SubmitReviewCommand.Execute(null);
            // Name and text alone are not enough: without a mail address the form alerts and stays
            // open.
            Assert.Equal("Bitte geben Sie Ihren Namen, Ihre E-Mailadresse und einen Text ein.", Ui.Answer());
            Assert.IsType<ReviewCreatePage>(Ui.Current);

            compose.Mail = "dora@example.org";
            compose.Rating = 4;
            compose.SubmitReviewCommand.Execute(null);
            // The confirmation after a successful submit is dismissed before the page returns to
            // the list.
            Ui.Answer();
            Ui.Eventually(() => Ui.Current is ReviewListPage);
            var sent = PortalServer.Data.Apps[0].Reviews.Last();
            Assert.Equal(before + 1, PortalServer.Data.Apps[0].Reviews.Count);
            // The rating is stored unsigned, hence 4u, and a new review is not approved until
            // someone approves it.
            Assert.Equal(("Dora", 4u, false), (sent.Autor, sent.Rating, sent.IsApproved));
        }

        [Theory]
        [InlineData("l1", "table")]
        [InlineData("l5", "room")]
        [InlineData("l2", "appointment")]
        public void Listings_book_the_kind_they_offer_and_need_mail_and_name(string listingId, string kind)
        {
            var listing = OpenListing(listingId);
            Assert.True(listing.ShowBooking);
            listing.BookCommand.Execute(null);
            // The booking page type differs by kind, so the wait checks only that the binding
            // context is the booking view model.
            Ui.Eventually(() => Ui.Current.BindingContext is BookingPageViewModel);
            var booking = Ui.Vm<BookingPageViewModel>();
            Assert.Equal("Reservierung: " + listing.Listing.Name, booking.PageTitle);
            var sentBefore = PortalServer.Data.Apps[0].Bookings.Count;

            booking.Name = "Eva";
            // Tapping the page's button rather than running a command also tests that the button
            // is wired to the submit logic.
            Ui.Find<Button>(Ui.Current).SendClicked();
            Assert.Equal("Bitte geben Sie Ihre E-Mailadresse und Ihren Namen an.", Ui.Answer());
            Assert.Equal(sentBefore, PortalServer.Data.Apps[0].Bookings.Count);

            booking.From = "eva@example.org";
            var picker = Ui.Find<Picker>(Ui.Current);
            if (picker != null)
            {
                // Index 3 of the size picker arrives as a size of 4 in the stored request.
                picker.SelectedIndex = 3;
            }
            Ui.Find<Button>(Ui.Current).SendClicked();
            Assert.Equal("Vielen Dank! Ihre Anfrage wurde gesendet.", Ui.Answer());
            Ui.Eventually(() => Ui.Current is ListingPage);
            var sent = PortalServer.Data.Apps[0].Bookings.Last();
            Assert.Equal((listingId, kind, "eva@example.org"), (sent.ListingId, sent.Kind, (string)sent.Request["From"]));
            // Only table and room requests are checked for a size, under their own key each.
            if (kind != "appointment")
            {
                Assert.Equal(4, (int)sent.Request[kind == "table" ? "TableSize" : "RoomSize"]);
            }
        }
    }
}
