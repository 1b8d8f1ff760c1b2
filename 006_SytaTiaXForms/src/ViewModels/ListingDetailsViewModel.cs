using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// One listing's details screen; Listing is the flat view the page binds.
    /// </summary>
    public class ListingDetailsViewModel : ViewModelBase
    {
        ListingViewDetailsVM listing;

        public ListingViewDetailsVM Listing
        {
            get => listing;
            set
            {
                listing = value;
                RaisePropertyChanged(() => Listing);
                RaisePropertyChanged(() => ShowGallery);
                RaisePropertyChanged(() => ShowPano);
            }
        }

        public bool ShowGallery => Listing?.Pictures?.Any(p => p.Type == ImageType.Gallery) == true;
        public bool ShowPano => Listing?.Pano == true;

        public override async Task InitializeAsync(object navigationData)
        {
            var id = (navigationData as ListingViewModelNavigationParameter)?.ListingId;
            var result = id == null ? null : await ApiClient.GetListing(id);
            if (result?.Listing == null)
            {
                return;
            }
            var appId = (await ApiClient.GetNativeAppSettings())?.Id;
            var details = new ListingViewDetails(result.Listing, appId, result.RatingAverage, result.RatingCount);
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
            };
        }
    }
}
