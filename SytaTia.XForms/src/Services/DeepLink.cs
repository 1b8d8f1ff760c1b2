using System;
using SytaTia.XForms.ViewModels;

namespace SytaTia.XForms.Services
{
    /// <summary>
    /// What a launch link opens: "listing/{id}", "news/{id}", "page/{id}" or a web address.
    /// </summary>
    public static class DeepLink
    {
        /// <summary>The view model and its parameter, or null for a link the app does not know.</summary>
        public static Tuple<Type, object> Parse(string link)
        {
            if (string.IsNullOrWhiteSpace(link))
            {
                return null;
            }
            if (Uri.TryCreate(link, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return Tuple.Create(typeof(WebViewViewModel), (object)new WebViewViewModelNavigationParameter { Url = uri.ToString(), Title = uri.Host });
            }
            var parts = link.Trim('/').Split('/');
            if (parts.Length != 2 || parts[1].Length == 0)
            {
                return null;
            }
            switch (parts[0])
            {
                case "listing":
                    return Tuple.Create(typeof(ListingViewModel), (object)new ListingViewModelNavigationParameter { ListingId = parts[1] });
                case "news":
                    return Tuple.Create(typeof(NewsDetailsViewModel), (object)parts[1]);
                case "page":
                    return Tuple.Create(typeof(PageViewModel), (object)parts[1]);
                default:
                    return null;
            }
        }
    }
}
