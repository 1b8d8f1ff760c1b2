/*
 * Roles an image can play: logos, gallery, favicon, app backgrounds, listing headers, profile
 * pictures, and banners in three sizes.
 */
namespace SytaTia.Models.Std.Types
{
    public enum ImageType
    {
        Logo,
        Gallery,
        AppLogoSmall,
        AppLogoMedian,
        AppLogoBig,
        Favicon,
        AppBackground,
        ListingDefaultHeader,
        ListingHeader,
        NorthBannerSmall, //960x540
        NorthBannerMedium, //1500x844
        NorthBannerLarge,//1920x1080
        ListingDefaultProfilePicture
    }
}
