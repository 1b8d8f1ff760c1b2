namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// The listing screen that cards, pins and beacons open; its details tab binds it as a
    /// ListingDetailsViewModel.
    /// </summary>
    public class ListingViewModel : ListingDetailsViewModel
    {
    }
}
