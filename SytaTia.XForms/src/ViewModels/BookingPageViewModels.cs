/*
 * Three booking forms (table, room and appointment) share one base that holds the listing, the
 * guest's contact fields and the submit flow. Each form's InitializeAsync casts its navigation
 * parameter and calls Open to set the listing and the page title. Its submit command runs
 * SubmitAsync, which checks the required fields and calls the subclass's SendAsync. SendAsync
 * posts the request through ApiClient.Book under that form's kind. After a successful send, the
 * user is thanked and the page goes back.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.ViewModels.Booking;
using SytaTia.XForms.Services;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A booking request to a listing: the guest's e-mail and name are required; what is booked
    /// goes to the portal, and the page closes once it has confirmed.
    /// </summary>
    public abstract class BookingPageViewModel : ViewModelBase
    {
        string from;
        string name;
        string message;

        protected string ListingId { get; private set; }
        public string PageTitle { get; private set; }
        public string From { get => from; set { from = value; RaisePropertyChanged(() => From); } }
        public string Name { get => name; set { name = value; RaisePropertyChanged(() => Name); } }
        public string Message { get => message; set { message = value; RaisePropertyChanged(() => Message); } }

        /// <summary>The booking as the portal takes it.</summary>
        protected abstract Task SendAsync();

        /// <summary>
        /// Must run before any submit, because SendAsync posts under ListingId and only Open sets
        /// it. PageTitle is raised by hand here because its private setter raises nothing.
        /// </summary>
        protected void Open(string listingId, string listingName)
        {
            ListingId = listingId;
            PageTitle = "Reservierung: " + listingName;
            RaisePropertyChanged(() => PageTitle);
        }

        protected async Task SubmitAsync()
        {
            // Only the e-mail and name are checked; an empty or whitespace-only value stops here
            // with an alert, and nothing is sent. Phone and message may stay empty.
            if (string.IsNullOrWhiteSpace(From) || string.IsNullOrWhiteSpace(Name))
            {
                await DialogService.ShowAlertAsync("Bitte geben Sie Ihre E-Mailadresse und Ihren Namen an.", "Fehler", "OK");
                return;
            }
            // The finally clears IsBusy even when SendAsync throws. The exception then leaves
            // SubmitAsync, so the thank-you alert and the step back are skipped.
            IsBusy = true;
            try
            {
                await SendAsync();
            }
            finally
            {
                IsBusy = false;
            }
            // Reached only after the portal accepted the request: Post calls
            // EnsureSuccessStatusCode, so a refused booking throws before this point.
            await DialogService.ShowAlertAsync("Vielen Dank! Ihre Anfrage wurde gesendet.", "Reservierung", "OK");
            await NavigationService.NavigateBackAsync();
        }
    }

    public class BookingTableViewModel : BookingPageViewModel
    {
        public string Phone { get; set; }
        public int TableSize { get; set; }
        public DateTime Date { get; set; } = DateTime.Today;
        public TimeSpan Time { get; set; } = new TimeSpan(12, 0, 0);

        public ICommand SubmitBookingTableCommand => new Command(async () => await SubmitAsync());

        public override Task InitializeAsync(object navigationData)
        {
            // A parameter of another type makes this cast throw, and a null parameter fails on the
            // next line.
            var listing = (BookingTableViewModelNavigationParameter)navigationData;
            Open(listing.ListingId, listing.ListingName);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Date and Time are picked separately, and adding them gives one moment; for example,
        /// today plus 19:30 becomes today at 19:30.
        /// </summary>
        protected override Task SendAsync() => ApiClient.Book(ListingId, "table", new TableViewModel
        {
            From = From, Phone = Phone, Name = Name, TableSize = TableSize, Date = Date + Time, Message = Message
        });
    }

    public class BookingRoomViewModel : BookingPageViewModel
    {
        public int RoomSize { get; set; }
        public DateTime Start { get; set; } = DateTime.Today;
        /// <summary>
        /// By default the stay spans one night, from today to tomorrow.
        /// </summary>
        public DateTime End { get; set; } = DateTime.Today.AddDays(1);

        public ICommand SubmitBookingRoomCommand => new Command(async () => await SubmitAsync());

        public override Task InitializeAsync(object navigationData)
        {
            var listing = (BookingRoomViewModelNavigationParameter)navigationData;
            Open(listing.ListingId, listing.ListingName);
            return Task.CompletedTask;
        }

        protected override Task SendAsync() => ApiClient.Book(ListingId, "room", new RoomViewModel
        {
            From = From, Name = Name, RoomSize = RoomSize, Start = Start, End = End, Message = Message
        });
    }

    public class BookingAppointmentViewModel : BookingPageViewModel
    {
        public string Phone { get; set; }
        public DateTime Date { get; set; } = DateTime.Today;
        public TimeSpan Time { get; set; } = new TimeSpan(12, 0, 0);

        public ICommand SubmitBookingAppointmentCommand => new Command(async () => await SubmitAsync());

        public override Task InitializeAsync(object navigationData)
        {
            var listing = (BookingAppointmentViewModelNavigationParameter)navigationData;
            Open(listing.ListingId, listing.ListingName);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The same request as the table booking, except that it has no table size.
        /// </summary>
        protected override Task SendAsync() => ApiClient.Book(ListingId, "appointment", new AppointmentViewModel
        {
            From = From, Phone = Phone, Name = Name, Date = Date + Time, Message = Message
        });
    }
}
