/*
 * A list-view cell that shows a listing's phone, website and email and turns taps on them into
 * tel:, http or mailto: URIs that the platform opens. The constructor attaches one tap recognizer
 * to each of those views. OnBindingContextChanged caches the bound item, and each tap handler
 * reads that cache, doing nothing while it is null. On WinPhone the handlers open nothing.
 */
using SytaTia.Models.Std.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListingListItemSmall : ViewCell
    {
        /// <summary>
        /// Cached binding context, read by all three tap handlers.
        /// </summary>
        ListingListViewItem Item;

        public ListingListItemSmall()
        {
            // Must run before the recognizers are attached, because phone, website and email are
            // created from the XAML here.
            InitializeComponent();

            TapGestureRecognizer phoneTapGestureRecognizer = new TapGestureRecognizer();
            phoneTapGestureRecognizer.Tapped += Phone_Tapped;

            TapGestureRecognizer websiteTapGestureRecognizer = new TapGestureRecognizer();
            websiteTapGestureRecognizer.Tapped += Website_Tapped;

            TapGestureRecognizer emailTapGestureRecognizer = new TapGestureRecognizer();
            emailTapGestureRecognizer.Tapped += Email_Tapped;

            phone.GestureRecognizers.Add(phoneTapGestureRecognizer);
            website.GestureRecognizers.Add(websiteTapGestureRecognizer);
            email.GestureRecognizers.Add(emailTapGestureRecognizer);
        }

        private void Email_Tapped(object sender, System.EventArgs e)
        {
            if (Item != null)
            {
                var uri = "mailto:" + Item.Email;
                if (Device.OS != TargetPlatform.WinPhone) // not for WinPhone
                {
                    Device.OpenUri(new System.Uri(uri));
                }
            }
        }

        private void Website_Tapped(object sender, System.EventArgs e)
        {
            if (Item != null && !string.IsNullOrEmpty(Item.Website))
            {
                var uri = Item.Website;
                if (!uri.Contains("http://") && !uri.Contains("https://"))
                {
                    uri = "http://" + uri;
                }
                if (Device.OS != TargetPlatform.WinPhone) // not for WinPhone
                {
                    Device.OpenUri(new System.Uri(uri));
                }
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The "as" cast yields null for any other context type, so the tap handlers then do
            // nothing.
            Item = BindingContext as ListingListViewItem;
        }

        private void Phone_Tapped(object sender, System.EventArgs e)
        {
            if (Item != null)
            {
                var uri = "tel:" + Item.Phone;
                if (Device.OS != TargetPlatform.WinPhone) // not for WinPhone
                {
                    Device.OpenUri(new System.Uri(uri));
                }
            }
        }
    }
}
