using ZXing.Net.Mobile.Forms;
using SytaTia.Models.Std;
using Plugin.Settings.Abstractions;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace SytaTia.XForms.Pages
{
    public partial class ListingDetailsPage : ContentPage
    {
        /// <summary>
        /// Builds one carousel page per photo. The view is created without a source; the photo
        /// arrives through the "Url" binding on the item's binding context.
        /// </summary>
        private View MediaLoadDataTemplate()
        {
            var bindingBase = new Binding("Url");
            var image = new CachedImage
            {
                HeightRequest = App.HeightWidthAspectRatio,
                Aspect = Aspect.Fill,
                LoadingPlaceholder = "bg1080.png",
                ErrorPlaceholder = "bg1080.png",
                DownsampleToViewSize = true,
                BitmapOptimizations = true
            };
            // Setting the source by binding lets each page's view be reused for any item; while
            // the Url loads or if it fails, bg1080.png shows instead.
            image.SetBinding(CachedImage.SourceProperty, bindingBase);
            return image;
        }
    }
}
