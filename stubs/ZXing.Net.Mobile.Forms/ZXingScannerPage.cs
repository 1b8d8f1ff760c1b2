// Stand-in for ZXing.Net.Mobile.Forms: the camera is the device, so the host hands a scanned text
// to the open scanner page, which raises OnScanResult with a ZXing.Result of the served ZXing.Net.
using Xamarin.Forms;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(ZXing.Result result);

        public event ScanResultDelegate OnScanResult;

        public ZXingScannerPage(ZXing.Mobile.MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            IsScanning = true;
        }

        public bool IsScanning { get; set; }

        /// <summary>What the camera reads while the page scans.</summary>
        public void Scan(string text)
        {
            if (IsScanning)
            {
                OnScanResult?.Invoke(new ZXing.Result(text, null, null, BarcodeFormat.QR_CODE));
            }
        }
    }
}
