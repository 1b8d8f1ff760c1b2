namespace SytaTia.Models.Pcl.Types
{
    /// <summary>
    /// Only Logo and Gallery are looked up by ListingViewDetails; the others are set for the app
    /// and the banners.
    /// </summary>
    public enum ImageType
    {
        Logo,
        Gallery,
        
        /// <summary>
        /// used for the application
        /// </summary>
        AppLogoSmall, // ios 30x30
        AppLogoMedian, // ios 60x60
        AppLogoBig, // ios 90x90
        Favicon, // browser url bar logo. 30x30
        AppBackground, // background for general app screens. 1920x1200 depending on device orientation
        /// <summary>
        /// used for listing
        /// </summary>
        ListingDefaultHeader, // should contain the default header page. 1920x1069

        ListingHeader, // should contain the header for listing view && header && category view. 1920x1069

        NorthBannerSmall, // caption next to listing map. 100x50
        NorthBannerMedium, // scaled in banner page. 750x500
        NorthBannerLarge, // scaled in banner page. 1000x750

        ListingDefaultProfilePicture // default profile image for listings. 50x50

    }
}
