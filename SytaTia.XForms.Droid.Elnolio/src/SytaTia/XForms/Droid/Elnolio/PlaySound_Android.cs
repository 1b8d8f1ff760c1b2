/*
 * Registered as the ISound dependency, it plays the system click sound on the view that currently
 * has focus. If no view has focus, nothing plays.
 */
using Android.App;
using Xamarin.Forms;


[assembly: Xamarin.Forms.Dependency(typeof(SytaTia.XForms.Droid.Elnolio.PlaySound_Android))]
namespace SytaTia.XForms.Droid.Elnolio
{
    class PlaySound_Android : ISound
    {
        public void KeyboardClick()
        {
            ((Forms.Context) as Activity).CurrentFocus?.PlaySoundEffect(Android.Views.SoundEffects.Click);
        }
    }
}
