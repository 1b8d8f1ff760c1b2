using Android.Media;
using Android.Views;
using Xamarin.Forms;

using Android.Views.InputMethods;
using Android.Util;

namespace SytaTia.XForms.Droid.SyriVan
{
    class PlaySound_Android : ISound
    {
        public void KeyboardClick()
        {
            // Throws if no view has focus, because the view is used without a check.
            Android.App.Activity activity = Forms.Context as Android.App.Activity;
            View view = activity.CurrentFocus;
            view.PlaySoundEffect(SoundEffects.Click);
        }
    }
}
