/*
 * Dependency-service implementation of ISound that plays the system click sound effect on the view
 * that holds focus in the current Forms activity.
 */
using Android.Media;
using Android.Views;
using Xamarin.Forms;

using Android.Views.InputMethods;
using Android.Util;


[assembly: Xamarin.Forms.Dependency(typeof(SytaTia.XForms.Droid.SyriVan.PlaySound_Android))]
namespace SytaTia.XForms.Droid.SyriVan
{
    class PlaySound_Android : ISound
    {
        public void KeyboardClick()
        {
            // If no view has focus, nothing plays.
            Android.App.Activity activity = Forms.Context as Android.App.Activity;
            Android.Views.View view = activity.CurrentFocus;
            view?.PlaySoundEffect(SoundEffects.Click);
        }
    }
}
