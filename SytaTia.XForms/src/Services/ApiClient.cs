using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SytaTia.Models.Std;
using SytaTia.Models.Std.Raffle;
using SytaTia.Models.Std.ViewModels;
using Xamarin.Essentials;

namespace SytaTia.XForms.Services
{
    /// <summary>
    /// The portal's API for this app (Config.AppKey), one method per call; answers are read into
    /// the SytaTia.Models.Std models.
    /// </summary>
    public static class ApiClient
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>A listing as the portal keeps it, with its rating.</summary>
        public class ListingResult
        {
            public Listing Listing { get; set; }
            public double RatingAverage { get; set; }
            public int RatingCount { get; set; }
            public List<SytaTia.Models.Std.WorkingHours.WorkingHours> WorkingHours { get; set; }
        }

        /// <summary>A content page of the portal.</summary>
        public class PageResult
        {
            public string Title { get; set; }
            public string Html { get; set; }
        }

        /// <summary>
        /// GETs api/apps/{key}/{path}; a missing item (404) gives null, other failures throw.
        /// </summary>
        static async Task<T> Get<T>(string path) where T : class
        {
            var response = await client.GetAsync(new Uri(Config.ApiBase, $"api/apps/{Uri.EscapeDataString(Config.AppKey)}/{path}")).ConfigureAwait(false);
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }

        public static Task<NativeAppSettings> GetNativeAppSettings() => Get<NativeAppSettings>("settings");

        /// <summary>The newest cards, of one kind (News, Event, Offer, Highlights) when type is given.</summary>
        public static Task<ActivityStreamViewModel> GetActivityStream(int skip, int take, string type = null)
            => Get<ActivityStreamViewModel>($"stream?skip={skip}&take={take}&type={Uri.EscapeDataString(type ?? "")}");

        public static Task<Category> GetCategory(string id) => Get<Category>($"categories/{Uri.EscapeDataString(id ?? "")}");

        public static Task<Banner> GetBanner(string categoryId) => Get<Banner>($"banners/{Uri.EscapeDataString(categoryId ?? "")}");

        /// <summary>
        /// A page of a category's listings, filtered by the picked filter values and sorted (name,
        /// distance, rating); distances are measured from the device position when there is one.
        /// </summary>
        public static async Task<ListingListView> GetListingList(string categoryId, IEnumerable<Filter> filters, string sort, int skip, int take)
        {
            var here = await Geolocation.GetLastKnownLocationAsync();
            var query = $"listings?category={Uri.EscapeDataString(categoryId ?? "")}&sort={sort}&skip={skip}&take={take}";
            if (here != null)
            {
                query += FormattableString.Invariant($"&lat={here.Latitude}&lng={here.Longitude}");
            }
            foreach (var filter in filters ?? Enumerable.Empty<Filter>())
            {
                if (!string.IsNullOrEmpty(filter.Selected))
                {
                    query += $"&filter.{Uri.EscapeDataString(filter.Name)}={Uri.EscapeDataString(filter.Selected)}";
                }
            }
            return await Get<ListingListView>(query);
        }

        public static Task<ListingResult> GetListing(string id) => Get<ListingResult>($"listings/{Uri.EscapeDataString(id)}");

        /// <summary>
        /// POSTs value as JSON to api/apps/{key}/{path}; a failure throws.
        /// </summary>
        static async Task Post(string path, object value) => (await Send(path, value)).EnsureSuccessStatusCode();

        static Task<HttpResponseMessage> Send(string path, object value)
        {
            var content = new StringContent(JsonConvert.SerializeObject(value), System.Text.Encoding.UTF8, "application/json");
            return client.PostAsync(new Uri(Config.ApiBase, $"api/apps/{Uri.EscapeDataString(Config.AppKey)}/{path}"), content);
        }

        public static Task<Raffle> GetRaffle(string id) => Get<Raffle>($"raffles/{Uri.EscapeDataString(id ?? "")}");

        /// <summary>POSTs nothing to path; the portal's refusal (409) gives null.</summary>
        static async Task<HttpResponseMessage> PostUnlessRefused(string path)
        {
            var response = await Send(path, null);
            if (response.StatusCode == HttpStatusCode.Conflict)
            {
                return null;
            }
            return response.EnsureSuccessStatusCode();
        }

        /// <summary>A ticket drawn from the raffle, or null when the portal refuses (not running, none left).</summary>
        public static async Task<TicketViewModel> DrawTicket(string raffleId)
        {
            var response = await PostUnlessRefused($"raffles/{Uri.EscapeDataString(raffleId)}/tickets");
            return response == null ? null : JsonConvert.DeserializeObject<TicketViewModel>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>Redeems a drawn prize; false when the portal refuses (a blank, or redeemed before).</summary>
        public static async Task<bool> VoidTicket(string raffleId, string ticketId)
            => await PostUnlessRefused($"raffles/{Uri.EscapeDataString(raffleId)}/tickets/{Uri.EscapeDataString(ticketId)}/void") != null;

        public static Task<NewsViewModel> GetNews(string id) => Get<NewsViewModel>($"news/{Uri.EscapeDataString(id ?? "")}");

        public static Task<PageResult> GetPage(string id) => Get<PageResult>($"pages/{Uri.EscapeDataString(id ?? "")}");

        /// <summary>Listings and news matching every word of the query, as cards.</summary>
        public static async Task<List<CardViewModel>> Search(string query)
            => await Get<List<CardViewModel>>($"search?q={Uri.EscapeDataString(query)}") ?? new List<CardViewModel>();

        /// <summary>The listing's published reviews, newest first.</summary>
        public static async Task<List<ReviewViewModel>> GetReviews(string listingId)
            => await Get<List<ReviewViewModel>>($"listings/{Uri.EscapeDataString(listingId)}/reviews") ?? new List<ReviewViewModel>();

        public static Task PostReview(string listingId, ReviewViewModel review) => Post($"listings/{Uri.EscapeDataString(listingId)}/reviews", review);

        /// <summary>Sends a booking of a kind (table, room, appointment) to the listing.</summary>
        public static Task Book(string listingId, string kind, object booking) => Post($"listings/{Uri.EscapeDataString(listingId)}/bookings/{kind}", booking);

        /// <summary>The listings within radius kilometres of the device, nearest first.</summary>
        public static async Task<IEnumerable<DataTableListingItem>> AroundMe(int radius)
        {
            var here = await Geolocation.GetLastKnownLocationAsync();
            if (here == null)
            {
                return null;
            }
            return await Get<List<DataTableListingItem>>(FormattableString.Invariant($"aroundme?radius={radius}&lat={here.Latitude}&lng={here.Longitude}"));
        }
    }
}
