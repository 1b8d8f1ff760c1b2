/*
 * Turns the phone, website and email views of a listing list cell into tap targets that open the
 * dialer, browser or mail client for the bound listing. OnBindingContextChanged caches the bound
 * item, and each tap handler reads that cache, builds a URI and opens it on every platform except
 * Windows.
 */
using SytaTia.Models.Std.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListingListItemLarge : ViewCell
    {
        /// <summary>
        /// Null until a ListingListViewItem is bound; while null, every tap handler does nothing.
        /// </summary>
        private ListingListViewItem Item;

        public ListingListItemLarge()
        {
            InitializeComponent();

            // The phone, website and email views come from the XAML, so they exist only after
            // InitializeComponent.
            TapGestureRecognizer phoneRecognizer = new TapGestureRecognizer();
            phoneRecognizer.Tapped += Phone_Tapped;

            TapGestureRecognizer webRecognizer = new TapGestureRecognizer();
            webRecognizer.Tapped += Website_Tapped;

            TapGestureRecognizer emailRecognizer = new TapGestureRecognizer();
            emailRecognizer.Tapped += Email_Tapped;

            phone.GestureRecognizers.Add(phoneRecognizer);
            website.GestureRecognizers.Add(webRecognizer);
            email.GestureRecognizers.Add(emailRecognizer);
        }

        private void Email_Tapped(object sender, EventArgs e)
        {
            if (Item != null)
            {
                var urlString = $"mailto:{Item.Email}";
                // On Windows the tap is ignored.
                if (Device.OS != TargetPlatform.Windows)
                    Device.OpenUri(new Uri(urlString));
            }
        }

        private void Website_Tapped(object sender, EventArgs e)
        {
            if (Item != null && !string.IsNullOrEmpty(Item.Website))
            {
                var url = Item.Website;
                if (!url.Contains("http://") && !url.Contains("https://"))
                {
                    url = "http://" + url;
                }
                if (Device.OS != TargetPlatform.Windows)
                    Device.OpenUri(new Uri(url));
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // With "as", any other context type sets Item to null rather than throwing.
            this.Item = this.BindingContext as ListingListViewItem;
        }

        private void Phone_Tapped(object sender, EventArgs e)
        {
            if (Item != null)
            {
                var urlString = $"tel:{Item.Phone}";
                if(Device.OS != TargetPlatform.Windows)
                    Device.OpenUri(new Uri(urlString));
            }                
        }
    }
}
