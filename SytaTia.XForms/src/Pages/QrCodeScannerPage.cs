/*
 * Scans a QR code and opens it only when it is an http or https URL on a listed partner host or
 * one of its subdomains. On each scan, scanning stops, then on the main thread this page is popped
 * and the URL is either launched or an alert is shown.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace SytaTia.XForms.Pages
{
    internal class QRCodeScannerPage : ZXingScannerPage
    {
        private static readonly string[] PartnerHosts =
        {
            "media-house.example", "town-portal.example", "local-supporter.example", "help-platform.example"
        };

        /// <summary>
        /// Matches the host exactly or as a subdomain, both case-insensitively; for example
        /// news.media-house.example matches, while xmedia-house.example fails because the leading
        /// dot is required.
        /// </summary>
        private static bool IsPartnerHost(string host)
        {
            foreach (string partner in PartnerHosts)
            {
                if (string.Equals(host, partner, System.StringComparison.OrdinalIgnoreCase)
                    || host.EndsWith("." + partner, System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public QRCodeScannerPage() : base()
        {
            Title = "LocalSupporter";

            this.OnScanResult += (Result result) =>
            {
                // Stops further scans so one code triggers only one pop and launch.
                this.IsScanning = false;

                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // The pop is not awaited, so the checks below run straight away.
                        this.Navigation.PopAsync();

                        if (System.Uri.TryCreate(result.Text, System.UriKind.Absolute, out System.Uri outUri))
                        {
                            if ((outUri.Scheme == System.Uri.UriSchemeHttp || outUri.Scheme == System.Uri.UriSchemeHttps)
                                                                    && IsPartnerHost(outUri.Host))
                            {
                                Launcher.OpenAsync(outUri);
                            }
                            else
                            {
                                // Reached for absolute URLs with another scheme or a non-partner
                                // host.
                                DisplayAlert("Scanned Barcode", "QR Code nicht erkannt.", "OK");
                            }
                        }
                        else
                        {
                            DisplayAlert("Scanned Barcode", "Keine gültige URL erkannt.", "OK");
                        }
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                });
            };
        }
    }
}
