/*
 * Launcher activity that boots the Forms app. It records a deep link from the launch intent, swaps
 * the splash theme for the main one, and fills App's static screen size, version and store id. It
 * then loads App and initialises the plugins and icon fonts. Later lifecycle calls refresh
 * subscriptions, recompute the screen size on rotation and free image memory.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace SytaTia.XForms.Droid.Elnolio
{
	[Activity(Label = "Elnolio", Icon = "@drawable/ic_launcher", Theme = "@style/Theme.Splash", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        const string TAG = "MainActivity";
        protected override void OnCreate(Bundle bundle)
        {
            // Get parameters from the intent
            if (Intent.Extras != null && Intent.Extras.ContainsKey("link"))
                App.GoToDeepLink = Intent.Extras.GetString("link");

            // This runs before base.OnCreate, so the views are inflated with the main theme
            // instead of the Theme.Splash declared on the activity.
            SetTheme(Resource.Style.StyleMainTheme);

            // The toolbar and tab layouts are assigned before base.OnCreate, which is the order
            // FormsAppCompatActivity expects.
            ToolbarResource = Resource.Layout.toolbar;
            TabLayoutResource = Resource.Layout.tabs;
            base.OnCreate(bundle);

            // Pixels are converted to density-independent units. For example, 1080 pixels at
            // density 3.0 gives 360, and the int cast drops any fraction.
            App.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            App.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            App.Version = System.Reflection.Assembly.GetAssembly(typeof(App)).GetName().Version.ToString();
            // The Android package name is used as the store identifier.
            App.AppStoreId = PackageName;

            // Forms.Init has to come before LoadApplication. GoToDeepLink and the screen values
            // are already set by the time App is constructed.
            Forms.Init(this, bundle);
            LoadApplication(new App("app.portal.example", "YOUR_APP_KEY", "#2196F3"));
            Xamarin.FormsMaps.Init(this, bundle);
            Xamarin.Forms.Platform.Android.AppLinks.AndroidAppLinks.Init(this);
            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();
            Acr.UserDialogs.UserDialogs.Init(this);

            // Registers the material icons and the three custom font modules so icon controls can
            // resolve their glyphs.
            Iconize
                .With(new MaterialModule())
                .With(new FontEhs2Module())
                .With(new FontEhsModule())
                .With(new FontAwesomeCustomModule());

            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(enableFastRenderer: true);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // This runs on every start, including each return from the background, not only when
            // the activity is first created.
            App.HandleSubscriptions();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Because ConfigChanges lists ScreenSize and Orientation, a rotation calls this method
            // instead of recreating the activity, so OnCreate never recomputes these values.
            App.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            App.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            System.Console.WriteLine("Orientation Changed!");
        }
        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            // At any trim level, it clears the image loader's memory cache and forces a full
            // garbage collection before the base handler runs.
            FFImageLoading.ImageService.Instance.InvalidateMemoryCache();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            base.OnTrimMemory(level);
        }
    }
}
