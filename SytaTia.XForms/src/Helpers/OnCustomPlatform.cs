/*
 * Converts implicitly to T by picking the property for the running platform, so XAML can give one
 * value per platform.
 */
using Xamarin.Forms;

namespace SytaTia.XForms.Helpers
{
    /// <summary>
    /// A value per platform for XAML; an unset platform gives the type's default.
    /// </summary>
    public class OnCustomPlatform<T>
    {
        public T Android { get; set; }
        public T iOS { get; set; }
        public T WinPhone { get; set; }
        public T Windows { get; set; }

        public static implicit operator T(OnCustomPlatform<T> onPlatform)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return onPlatform.Android;
                case Device.iOS:
                    return onPlatform.iOS;
                case Device.UWP:
                    return onPlatform.Windows;
                // Any platform other than Android, iOS and UWP, macOS for example, takes the
                // WinPhone value.
                default:
                    return onPlatform.WinPhone;
            }
        }
    }
}
