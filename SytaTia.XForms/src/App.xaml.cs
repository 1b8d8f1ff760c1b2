using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Acr.UserDialogs;

using Plugin.Settings;
using Plugin.Settings.Abstractions;

using SytaTia.XForms;
using SytaTia.XForms.Models;
using SytaTia.XForms.Services;

namespace SytaTia.XForms {
  public static class Constants {
    public static string AppName = "SytaTia";
    public static string iOSClientId = "YOUR_IOS_CLIENT_ID.apps.googleusercontent.com";
    public static string AndroidClientId = "YOUR_ANDROID_CLIENT_ID.apps.googleusercontent.com";
    public static string ScopeGoogle = "https://www.googleapis.com/auth/userinfo.email";
    public static string ScopeFacebook = "email";
    public static string AuthorizeUrl = "https://accounts.google.com/o/oauth2/auth";
    public static string AccessTokenUrl = "https://www.googleapis.com/oauth2/v4/token";
    public static string UserInfoUrlGoogle = "https://www.googleapis.com/oauth2/v2/userinfo";
    public static string UserInfoUrlFacebook = "https://graph.facebook.com/me";
    /// <summary>
    /// The redirect scheme is the iOS client id in reversed form, so it must change together with
    /// iOSClientId.
    /// </summary>
    public static string iOSRedirectUrl = "com.googleusercontent.apps.YOUR_IOS_CLIENT_ID:/oauth2redirect";
    /// <summary>
    /// The same rule applies here: this scheme mirrors AndroidClientId.
    /// </summary>
    public static string AndroidRedirectUrl = "com.googleusercontent.apps.YOUR_ANDROID_CLIENT_ID:/oauth2redirect";
    public static string AndroidFacebookRedirectUrl = "fbYOUR_FACEBOOK_APP_ID://authorize";
  }

  /// <summary>
  /// The shared app: the heads set the statics, create it with their portal domain, app key and
  /// primary colour, and start it; it shows the main page with the portal's menu.
  /// </summary>
  public partial class App : Application {
    public static string GoToDeepLink { get; set; }
    public static double ScreenWidth { get; set; } = 360;
    public static double ScreenHeight { get; set; } = 640;
    /// <summary>Height of a 16:9 header image across the screen.</summary>
    public static double HeightWidthAspectRatio => ScreenWidth * 9 / 16;
    public static string Version { get; set; }
    public static string AppStoreId { get; set; }
    public static Color PrimaryColor => Config.PrimaryColor();

    public App(string domain, string appKey, string primaryColorHex) {
      Config.Init(domain, appKey, primaryColorHex);
      InitializeComponent();
      // StaticResource lookups resolve when a page is built, so the colour goes in first.
      Resources["primaryColor"] = Config.PrimaryColor();
      Locator.Resolve<INavigationService>().InitializeAsync();
    }

    /// <summary>
    /// Re-applies the saved push-topic switches through the head's notifications.
    /// </summary>
    public static void HandleSubscriptions() {
      var notifications = DependencyService.Get<ICloudNotifications>();
      if (notifications == null) {
        return;
      }
      foreach (var topic in ViewModels.SettingsViewModel.Topics) {
        notifications.Topic(topic, CrossSettings.Current.GetValueOrDefault(topic, false));
      }
    }
  }

  class CustomScannerPage : ZXing.Net.Mobile.Forms.ZXingScannerPage {
    protected override bool OnBackButtonPressed() {
      Navigation.PopModalAsync();
      // Returning true marks the back press as handled, so the default back navigation does not
      // also run. The modal pop above is started without being awaited.
      return true;
    }
  }

}
