/*
 * Three navigation parameter types with the same shape, each carrying the id and name of the
 * listing that a booking page is opened for.
 */
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    public class BookingAppointmentViewModelNavigationParameter
    {
        public string ListingId { get; set; }
        public string ListingName { get; set; }
    }

    public class BookingRoomViewModelNavigationParameter
    {
        public string ListingId { get; set; }
        public string ListingName { get; set; }
    }

    public class BookingTableViewModelNavigationParameter
    {
        public string ListingId { get; set; }
        public string ListingName { get; set; }
    }
}
