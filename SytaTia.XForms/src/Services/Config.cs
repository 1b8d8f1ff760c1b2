using System;
using Xamarin.Forms;

namespace SytaTia.XForms.Services
{
    /// <summary>
    /// The app's portal domain, app key and colours, as the head passes them to the App.
    /// </summary>
    public static class Config
    {
        public static string Domain { get; private set; }
        public static string AppKey { get; private set; }
        static string primaryColorHex = "#2196F3";

        public static void Init(string domain, string appKey, string primaryColorHex)
        {
            Domain = domain;
            AppKey = appKey;
            Config.primaryColorHex = primaryColorHex;
        }

        /// <summary>
        /// https://{domain}/, unless the SYTATIA_API setting names another base URL.
        /// </summary>
        public static Uri ApiBase
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("SYTATIA_API");
                var url = string.IsNullOrWhiteSpace(setting) ? $"https://{Domain}/" : setting;
                return new Uri(url.EndsWith("/") ? url : url + "/");
            }
        }

        public static Color PrimaryColor() => Color.FromHex(primaryColorHex);

        public static Color BackgroundColor() => Color.FromHex("#EEEEEE");
    }
}
