/*
 * Launcher activity that starts the Xamarin.Forms app on Android and passes device facts to the
 * shared App class. OnCreate picks up a deep link from the launch intent, switches away from the
 * splash theme, records the screen size and version, and initialises Essentials, Forms and the
 * plugins. Later callbacks recompute the screen size on rotation, forward permission results to
 * the libraries that asked, call the subscription handling on each start and empty the image cache
 * under memory pressure.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppLinks;
using ZXing.Net.Mobile.Forms.Android;
using FFImageLoading.Forms.Platform;
using System.Reflection;
using FFImageLoading;

namespace SytaTia.XForms.Droid.SyriVan
{
	[Activity(Label = "SyriVan", Icon = "@drawable/ic_launcher", Theme = "@style/Theme.Splash", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]    
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
        private const string TAG = "MainActivity";

        protected override void OnCreate(Bundle bundle)
		{
            // The link is stored on App before the App instance is created further down, so it is
            // already set when the app loads.
            if (Intent.Extras != null && Intent.Extras.ContainsKey("link"))
            {
                App.GoToDeepLink = Intent.Extras.GetString("link");
            }

            // The activity is declared with the splash theme; switching to MainTheme and setting
            // the toolbar and tab layouts must happen before base.OnCreate so they are in effect
            // when the base class builds its views.
            SetTheme(Resource.Style.MainTheme);
            ToolbarResource = Resource.Layout.Toolbar;
            TabLayoutResource = Resource.Layout.Tabbar;
            base.OnCreate(bundle);

            Xamarin.Essentials.Platform.Init(this, bundle);

            // Get App Size
            App.ScreenWidth = (int)(this.Resources.DisplayMetrics.WidthPixels / this.Resources.DisplayMetrics.Density);
            // Pixels divided by density give density-independent units, truncated by the int cast;
            // 1080 px wide at density 3.0 yields 360, and 2220 px high yields 740.
            App.ScreenHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density);

            // Get Version
            App.Version = typeof(App).GetTypeInfo().Assembly.GetName().Version.ToString();
            // The package name is used as the store identifier.
            App.AppStoreId = this.PackageName;
            
            // Init Forms
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App("portal.example", "APP_KEY_PLACEHOLDER", "#ffb644"));

            // Init
            Xamarin.FormsMaps.Init(this, bundle);
            AndroidAppLinks.Init(this);
            Acr.UserDialogs.UserDialogs.Init(this);
            // These modules provide the fonts that Iconize-based controls draw their icons from.
            Iconize.With(new MaterialModule())
				   .With(new FontEhs2Module())
				   .With(new FontEhsModule())
				   .With(new FontAwesomeCustomModule())
                   .With(new FontAwesomeBrandsModule());

            // Zxing
            global::ZXing.Net.Mobile.Forms.Android.Platform.Init();

            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
        }

		protected override void OnStart()
		{
			base.OnStart();
			// This runs on every OnStart, including returns to the foreground, not only on the
			// first launch.
			App.HandleSubscriptions();
		}

		/// <summary>
		/// Results go to both Essentials and ZXing, so whichever library made the request receives
		/// its answer.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            global::ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

		/// <summary>
		/// Because ConfigurationChanges lists ScreenSize and Orientation, rotation does not
		/// recreate the activity, so the stored screen size is recomputed here from the new display
		/// metrics.
		/// </summary>
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
            //Check orientation changed
			base.OnConfigurationChanged(newConfig);

            //get changed values
			App.ScreenWidth = (int)(this.Resources.DisplayMetrics.WidthPixels / this.Resources.DisplayMetrics.Density);
			App.ScreenHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density);

            System.Console.WriteLine("Orientation Changed!");
		}


        //
        // Image Cache Invalidation
        //
        public override void OnTrimMemory([GeneratedEnum] Android.Content.TrimMemory level)
        {
            // The FFImageLoading memory cache is emptied first, and a forced full collection
            // follows so the released images can be reclaimed.
            ImageService.Instance.InvalidateMemoryCache();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            base.OnTrimMemory(level);
        }
    }
}
