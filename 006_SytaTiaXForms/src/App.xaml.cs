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
using SytaTia.XForms.Views;
using SytaTia.XForms.Models;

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

  class CustomScannerPage : ZXing.Net.Mobile.Forms.ZXingScannerPage {
    protected override bool OnBackButtonPressed() {
      Navigation.PopModalAsync();
      // Returning true marks the back press as handled, so the default back navigation does not
      // also run. The modal pop above is started without being awaited.
      return true;
    }
  }

}
