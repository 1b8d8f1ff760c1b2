/*
 * Loads one listing by id and turns it into the flat view the page binds, together with the
 * listing's working hours and the booking kind from its properties. Setting Listing raises change
 * notices for every derived flag and text, so the gallery, panorama, open/closed state, today's
 * times and booking button all follow it. The commands pass the current listing on to other
 * screens, to the device's maps app or to its dialer. A missing listing throws LoadException,
 * which the navigation service turns into the error page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
using System.Windows.Input;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Hours = SytaTia.Models.Std.WorkingHours.WorkingHours;
using Map = Xamarin.Essentials.Map;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// One listing's details screen; Listing is the flat view the page binds.
    /// </summary>
    public class ListingDetailsViewModel : ViewModelBase
    {
        ListingViewDetailsVM listing;
        List<Hours> workingHours = new List<Hours>();
        string appId;
        string booking;

        public ListingViewDetailsVM Listing
        {
            get => listing;
            set
            {
                listing = value;
                RaisePropertyChanged(() => Listing);
                RaisePropertyChanged(() => ShowGallery);
                RaisePropertyChanged(() => ShowPano);
                RaisePropertyChanged(() => OpenClosed);
                RaisePropertyChanged(() => Times);
                RaisePropertyChanged(() => ShowBooking);
            }
        }

        /// <summary>
        /// True only if some picture has the Gallery type; OpenGalleryCommand uses First to find
        /// that same picture.
        /// </summary>
        public bool ShowGallery => Listing?.Pictures?.Any(p => p.Type == ImageType.Gallery) == true;
        public bool ShowPano => Listing?.Pano == true;
        /// <summary>
        /// A missing listing reads as closed, just as IsOpen being false does.
        /// </summary>
        public string OpenClosed => Listing?.IsOpen == true ? "Geöffnet" : "Geschlossen";
        /// <summary>Today's opening spans, e.g. "11:30 - 14:30, 17:30 - 22:30".</summary>
        public string Times => string.Join(", ", TodaysHours(DateTime.Now).Select(h => $"{h.Start:hh\\:mm} - {h.End:hh\\:mm}"));

        public ICommand OpenGalleryCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(WebViewViewModel), new WebViewViewModelNavigationParameter
        {
            Title = Listing.Name,
            Url = Listing.Pictures.First(p => p.Type == ImageType.Gallery).Url
        }));
        /// <summary>
        /// appId is set during InitializeAsync; while it is null, the interpolation leaves that
        /// path segment empty.
        /// </summary>
        public ICommand OpenPanoramaCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(WebViewViewModel), new WebViewViewModelNavigationParameter
        {
            Title = "360° Panorama",
            Url = $"https://media.example/Public_Data/{appId}/Listing/{Listing.Id}/pano/index.html"
        }));
        /// <summary>
        /// The map screen takes a list of pins, here a single pin with index "0" at the listing's
        /// coordinates. These are 0, 0 when the listing had no address.
        /// </summary>
        public ICommand ShowOnMapCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(MapViewModel), new List<FittedPin>
        {
            new FittedPin { Id = Listing.Id, Index = "0", Label = Listing.Name, Address = Listing.StreetZipCity, Type = PinType.Place, Position = new Position(Listing.Latitude, Listing.Longitude) }
        }));
        public ICommand OpenMapWithTargetCommand => new Command(async () =>
            await Map.OpenAsync(Listing.Latitude, Listing.Longitude, new MapLaunchOptions { Name = Listing.Name, NavigationMode = NavigationMode.Driving }));
        public ICommand PhoneCallCommand => new Command(PhoneCall);
        public ICommand ListReviewCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(ReviewListViewModel),
            new ReviewListViewModelNavigationParameter { ListingId = Listing.Id, ListingName = Listing.Name }));

        /// <summary>The booking the listing offers (its "Booking" property: Table, Room or Appointment).</summary>
        public bool ShowBooking => booking == "Table" || booking == "Room" || booking == "Appointment";
        /// <summary>
        /// A booking value other than the three kinds does nothing, and ShowBooking is false for
        /// exactly those values.
        /// </summary>
        public ICommand BookCommand => new Command(async () =>
        {
            switch (booking)
            {
                case "Table":
                    await NavigationService.NavigateToAsync(typeof(BookingTableViewModel), new BookingTableViewModelNavigationParameter { ListingId = Listing.Id, ListingName = Listing.Name });
                    break;
                case "Room":
                    await NavigationService.NavigateToAsync(typeof(BookingRoomViewModel), new BookingRoomViewModelNavigationParameter { ListingId = Listing.Id, ListingName = Listing.Name });
                    break;
                case "Appointment":
                    await NavigationService.NavigateToAsync(typeof(BookingAppointmentViewModel), new BookingAppointmentViewModelNavigationParameter { ListingId = Listing.Id, ListingName = Listing.Name });
                    break;
            }
        });
        /// <summary>
        /// Passes the whole week's spans to the hours screen, not just today's.
        /// </summary>
        public ICommand OpenOpeningHoursCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(OpeningHoursViewModel), workingHours));

        /// <summary>
        /// Keeps the spans whose Day matches the weekday of now, earliest Start first; on a Monday,
        /// for example, only the Monday entries remain.
        /// </summary>
        IEnumerable<Hours> TodaysHours(DateTime now) => workingHours.Where(h => h.Day == now.DayOfWeek).OrderBy(h => h.Start);

        /// <summary>
        /// The dialer's failures become alerts; ArgumentNullException means the listing has no
        /// number.
        /// </summary>
        void PhoneCall()
        {
            try
            {
                PhoneDialer.Open(Listing?.Phone);
            }
            catch (ArgumentNullException)
            {
                DialogService.ShowAlertAsync("Für diesen Eintrag ist keine Telefonnummer hinterlegt.", "Fehler", "OK");
            }
            catch (FeatureNotSupportedException)
            {
                DialogService.ShowAlertAsync("Dieses Gerät wird nicht unterstützt", "Fehler", "OK");
            }
        }

        public override async Task InitializeAsync(object navigationData)
        {
            // A parameter of another type, or none at all, gives a null id. That skips the request
            // and ends in the same LoadException as a 404, because Get returns null for a missing
            // item.
            var id = (navigationData as ListingViewModelNavigationParameter)?.ListingId;
            var result = id == null ? null : await ApiClient.GetListing(id);
            if (result?.Listing == null)
            {
                throw new LoadException("Dieser Eintrag wurde nicht gefunden.");
            }
            // Null hours become an empty list, so TodaysHours and OpeningHoursExists need no null
            // checks.
            workingHours = result.WorkingHours ?? new List<Hours>();
            // booking stays null when there are no properties or no "Booking" key, and ShowBooking
            // is then false.
            result.Listing.Properties?.TryGetValue("Booking", out booking);
            appId = (await ApiClient.GetNativeAppSettings())?.Id;
            var details = new ListingViewDetails(result.Listing, appId, result.RatingAverage, result.RatingCount);
            // Listing is assigned last, so its setter raises Times and ShowBooking only after
            // workingHours and booking are set. IsOpen is true when the current time lies in one
            // of today's spans, counting Start but not End: with 11:30 - 14:30, the listing is
            // open at 11:30 and closed at 14:30. Today is the earliest of today's spans, or the
            // default value when there is none.
            Listing = new ListingViewDetailsVM
            {
                Id = details.Id,
                Name = details.Name,
                StreetZipCity = details.StreetZipCity,
                BackgroundExists = details.BackgroundExists,
                BackgroundUrl = details.BackgroundUrl,
                BackgroundUrlWidthHeight = details.BackgroundUrlWidthHeight,
                LogoExists = details.LogoExists,
                LogoUrl = details.LogoUrl,
                LogoUrlWidthHeight = details.LogoUrlWidthHeight,
                LongDescription = details.LongDescription,
                ShortDescription = details.ShortDescription,
                Pano = details.Pano,
                Phone = details.Phone,
                Pictures = details.Pictures,
                Hyperlinks = new ObservableCollection<SytaTia.Models.Std.Base.Hyperlink>(details.Hyperlinks),
                Email = details.Email,
                Website = details.Website,
                Latitude = result.Listing.Address?.Latitude ?? 0,
                Longitude = result.Listing.Address?.Longitude ?? 0,
                RatingAverage = details.RatingAverage,
                RatingCount = details.RatingCount,
                OpeningHoursExists = workingHours.Count > 0,
                IsOpen = TodaysHours(DateTime.Now).Any(h => h.Start <= DateTime.Now.TimeOfDay && DateTime.Now.TimeOfDay < h.End),
                Today = TodaysHours(DateTime.Now).FirstOrDefault(),
            };
        }
    }
}
