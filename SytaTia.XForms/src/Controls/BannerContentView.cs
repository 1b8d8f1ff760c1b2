/*
 * Turns an item id into a tappable banner image. Each change of ItemId fetches the banner through
 * ApiClient.GetBanner. The view's content is then replaced either by a cached image, which opens
 * the banner's link through the system launcher, or by nothing when there is no id or no banner.
 */
using FFImageLoading.Forms;
using SytaTia.XForms.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// Shows the banner of the item (category) that ItemId names; BannerAction and
    /// BannerController name the portal's banner route.
    /// </summary>
    public class BannerContentView : ContentView
    {
        public static readonly BindableProperty ItemIdProperty =
            BindableProperty.Create(nameof(ItemId), typeof(string), typeof(BannerContentView), propertyChanged: OnItemIdChanged);
        public static readonly BindableProperty BannerActionProperty =
            BindableProperty.Create(nameof(BannerAction), typeof(string), typeof(BannerContentView));
        public static readonly BindableProperty BannerControllerProperty =
            BindableProperty.Create(nameof(BannerController), typeof(string), typeof(BannerContentView));

        public string ItemId
        {
            get => (string)GetValue(ItemIdProperty);
            set => SetValue(ItemIdProperty, value);
        }

        public string BannerAction
        {
            get => (string)GetValue(BannerActionProperty);
            set => SetValue(BannerActionProperty, value);
        }

        /// <summary>Loads the item's banner: its image, which opens its link when tapped.</summary>
        static async void OnItemIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (BannerContentView)bindable;
            // A null or empty id skips the request and clears the view, the same as a missing
            // banner.
            var banner = string.IsNullOrEmpty((string)newValue) ? null : await ApiClient.GetBanner((string)newValue);
            if (banner == null)
            {
                view.Content = null;
                return;
            }
            // The image fills a strip 100 units high; AspectFill crops it to keep its proportions.
            var image = new CachedImage { Source = banner.ImageUrl, Aspect = Aspect.AspectFill, HeightRequest = 100 };
            var tap = new TapGestureRecognizer();
            // The handler captures this banner, so a later reload builds a new image with its own
            // link instead of changing this one.
            tap.Tapped += async (sender, e) => await Launcher.OpenAsync(banner.Link);
            image.GestureRecognizers.Add(tap);
            view.Content = image;
        }

        public string BannerController
        {
            get => (string)GetValue(BannerControllerProperty);
            set => SetValue(BannerControllerProperty, value);
        }
    }
}
