// The portal server stand-in: a minimal API on this machine that answers the app's calls from
// portal.json; the app key in the path picks the app's data. Queries are computed, not canned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using SytaTia.Models.Std;
using SytaTia.Models.Std.ViewModels;
using Xamarin.Essentials;

namespace SytaTia.Portal
{
    /// <summary>A listing as the portal keeps it: the app's Listing plus its rating.</summary>
    public class PortalListing : Listing
    {
        public int Level { get; set; }
    }

    public class PortalApp
    {
        public string Key { get; set; }
        public NativeAppSettings Settings { get; set; }
        public List<PortalListing> Listings { get; set; } = new List<PortalListing>();
        public List<CardViewModel> Cards { get; set; } = new List<CardViewModel>();
        public List<ReviewViewModel> Reviews { get; set; } = new List<ReviewViewModel>();
        public Dictionary<string, string> ReviewListing { get; set; } = new Dictionary<string, string>();

        /// <summary>Average of the listing's approved reviews, 0 without any.</summary>
        public (double Average, int Count) Rating(string listingId)
        {
            var ratings = Reviews.Where(r => r.IsApproved && ReviewListing.TryGetValue(r.Id, out var id) && id == listingId).Select(r => (double)r.Rating).ToList();
            return (ratings.Count == 0 ? 0 : ratings.Average(), ratings.Count);
        }
    }

    public class PortalData
    {
        public List<PortalApp> Apps { get; set; } = new List<PortalApp>();

        public static PortalData Load(string path) => JsonConvert.DeserializeObject<PortalData>(File.ReadAllText(path));
    }

    public static class PortalServer
    {
        static IResult Json(object value) => Results.Text(JsonConvert.SerializeObject(value), "application/json");

        /// <summary>Starts the portal on url (e.g. http://127.0.0.1:5080) with the data at dataFile.</summary>
        public static WebApplication Start(string url, string dataFile)
        {
            var data = PortalData.Load(dataFile);
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add(url);

            PortalApp Find(string key) => data.Apps.FirstOrDefault(a => a.Key == key);
            var api = app.MapGroup("/api/apps/{key}");
            api.AddEndpointFilter(async (context, next) =>
                Find((string)context.HttpContext.Request.RouteValues["key"]) == null ? Results.NotFound() : await next(context));

            api.MapGet("/settings", (string key) => Json(Find(key).Settings));

            api.MapGet("/stream", (string key, int skip, int take) =>
                Json(new ActivityStreamViewModel
                {
                    AppId = Find(key).Settings.Id,
                    Cards = Find(key).Cards.OrderByDescending(c => c.Touched).Skip(skip).Take(take).ToList()
                }));

            api.MapGet("/listings/{id}", (string key, string id) =>
            {
                var portal = Find(key);
                var listing = portal.Listings.FirstOrDefault(l => l.Id == id);
                if (listing == null)
                {
                    return Results.NotFound();
                }
                var rating = portal.Rating(id);
                return Json(new { Listing = listing, RatingAverage = rating.Average, RatingCount = rating.Count });
            });

            api.MapGet("/aroundme", (string key, double radius, double lat, double lng) =>
                Json(Find(key).Listings
                    .Where(l => l.Address != null)
                    .Select(l => (Listing: l, Distance: Location.CalculateDistance(lat, lng, l.Address.Latitude, l.Address.Longitude, DistanceUnits.Kilometers)))
                    .Where(x => x.Distance <= radius)
                    .OrderBy(x => x.Distance)
                    .Select(x => new DataTableListingItem
                    {
                        Id = x.Listing.Id,
                        Name = x.Listing.Name,
                        Street = x.Listing.Address.Street,
                        Zip = x.Listing.Address.Zip,
                        City = x.Listing.Address.City,
                        Lat = x.Listing.Address.Latitude,
                        Lng = x.Listing.Address.Longitude
                    })));

            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
            var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "portal.json");
            var app = Start(url, dataFile);
            Console.WriteLine("portal on " + url);
            app.WaitForShutdown();
        }
    }
}
