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
            BindableProperty.Create(nameof(ItemId), typeof(string), typeof(BannerContentView));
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

        public string BannerController
        {
            get => (string)GetValue(BannerControllerProperty);
            set => SetValue(BannerControllerProperty, value);
        }
    }
}
