// The portal server stand-in: a minimal API on this machine that answers the app's calls from
// portal.json; the app key in the path picks the app's data. Queries are computed, not canned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using SytaTia.Models.Std;
using SytaTia.Models.Std.Raffle;
using SytaTia.Models.Std.ViewModels;
using Xamarin.Essentials;

namespace SytaTia.Portal
{
    /// <summary>A listing as the portal keeps it: the app's Listing plus its level and opening hours.</summary>
    public class PortalListing : Listing
    {
        public int Level { get; set; }
        public List<SytaTia.Models.Std.WorkingHours.WorkingHours> WorkingHours { get; set; } = new List<SytaTia.Models.Std.WorkingHours.WorkingHours>();

        /// <summary>Open when a span of today's hours holds the time.</summary>
        public bool IsOpenAt(DateTime time) => WorkingHours.Any(h => h.Day == time.DayOfWeek && h.Start <= time.TimeOfDay && time.TimeOfDay < h.End);
    }

    /// <summary>A news item of the portal, of its kind (News, Event, Offer).</summary>
    public class PortalNews : NewsViewModel
    {
        public string Kind { get; set; }
    }

    public class PortalPage
    {
        public string Title { get; set; }
        public string Html { get; set; }
    }

    /// <summary>A booking request as it came in: the listing, its kind and what was sent.</summary>
    public class Booking
    {
        public string ListingId { get; set; }
        public string Kind { get; set; }
        public Newtonsoft.Json.Linq.JObject Request { get; set; }
    }

    /// <summary>A top category with the banner of its lists.</summary>
    public class PortalCategory : Category
    {
        public Banner Banner { get; set; }
    }

    public class PortalApp
    {
        public string Key { get; set; }
        public NativeAppSettings Settings { get; set; }
        public List<PortalCategory> Categories { get; set; } = new List<PortalCategory>();
        public List<PortalListing> Listings { get; set; } = new List<PortalListing>();
        public List<CardViewModel> Cards { get; set; } = new List<CardViewModel>();
        public List<ReviewViewModel> Reviews { get; set; } = new List<ReviewViewModel>();
        public Dictionary<string, string> ReviewListing { get; set; } = new Dictionary<string, string>();
        public List<Booking> Bookings { get; set; } = new List<Booking>();
        public List<PortalNews> News { get; set; } = new List<PortalNews>();
        public Dictionary<string, PortalPage> Pages { get; set; } = new Dictionary<string, PortalPage>();
        public List<SytaTia.Models.Std.Raffle.Raffle> Raffles { get; set; } = new List<SytaTia.Models.Std.Raffle.Raffle>();

        /// <summary>Average of the listing's approved reviews, 0 without any.</summary>
        public (double Average, int Count) Rating(string listingId)
        {
            var ratings = Reviews.Where(r => r.IsApproved && ReviewListing.TryGetValue(r.Id, out var id) && id == listingId).Select(r => (double)r.Rating).ToList();
            return (ratings.Count == 0 ? 0 : ratings.Average(), ratings.Count);
        }
    }

    /// <summary>The query rules of listing lists and card streams.</summary>
    public static class Queries
    {
        static IEnumerable<Category> Tree(Category category)
            => new[] { category }.Concat((category.Children ?? new List<Category>()).SelectMany(Tree));

        public static Category FindCategory(PortalApp app, string id)
            => app.Categories.SelectMany(Tree).FirstOrDefault(c => c.Id == id);

        /// <summary>
        /// The listings of a category and its sub-categories, with the filter values they offer
        /// (city, sub-category) and the picked ones applied, sorted by name, distance from
        /// (lat, lng) or rating, then paged.
        /// </summary>
        public static ListingListView ListingList(PortalApp app, string categoryId, IDictionary<string, string> picked, string sort, double? lat, double? lng, DateTime now, int skip, int take)
        {
            var category = FindCategory(app, categoryId);
            var ids = category == null ? new HashSet<string>() : new HashSet<string>(Tree(category).Select(c => c.Id));
            var listings = app.Listings.Where(l => l.Category != null && ids.Contains(l.Category.Id)).ToList();
            var filters = new List<Filter>
            {
                new Filter { Name = "Ort", Value = listings.Select(l => l.Address?.City).Where(c => c != null).Distinct().OrderBy(c => c).ToList() },
                new Filter { Name = "Kategorie", Value = listings.Select(l => l.Category.Name).Distinct().OrderBy(c => c).ToList() },
            };
            foreach (var filter in filters)
            {
                if (picked.TryGetValue(filter.Name, out var value) && !string.IsNullOrEmpty(value))
                {
                    filter.Selected = value;
                    listings = listings.Where(l => (filter.Name == "Ort" ? l.Address?.City : l.Category.Name) == value).ToList();
                }
            }
            var rows = listings.Select(l => new ListingSimpleViewModel
            {
                Id = l.Id,
                Name = l.Name,
                RatingAverage = app.Rating(l.Id).Average,
                Hyperlinks = l.Hyperlinks,
                Level = l.Level,
                Street = l.Address?.Street,
                Zip = l.Address?.Zip,
                City = l.Address?.City,
                Latitude = l.Address?.Latitude ?? 0,
                Longitude = l.Address?.Longitude ?? 0,
                Pano = l.Pano,
                Properties = l.Properties,
                Distance = lat.HasValue && lng.HasValue && l.Address != null
                    ? Location.CalculateDistance(lat.Value, lng.Value, l.Address.Latitude, l.Address.Longitude, DistanceUnits.Kilometers) : 0,
                Logo = l.Pictures?.FirstOrDefault(p => p.Type == SytaTia.Models.Std.Types.ImageType.Logo),
                Background = l.Pictures?.FirstOrDefault(p => p.Type == SytaTia.Models.Std.Types.ImageType.Gallery),
            });
            switch (sort)
            {
                case "distance":
                    rows = rows.OrderBy(r => r.Distance).ThenBy(r => r.Name);
                    break;
                case "rating":
                    rows = rows.OrderByDescending(r => r.RatingAverage).ThenBy(r => r.Name);
                    break;
                default:
                    rows = rows.OrderBy(r => r.Name, StringComparer.CurrentCulture);
                    break;
            }
            var page = new ListingListView(rows.ToList(), filters, app.Settings.Id, take, skip);
            foreach (var item in page.Items)
            {
                var hours = app.Listings.First(l => l.Id == item.Id);
                item.OpeningHoursExists = hours.WorkingHours.Count > 0;
                item.IsOpen = hours.IsOpenAt(now);
            }
            page.Banner = (category as PortalCategory)?.Banner;
            page.ShowBanner = page.Banner != null;
            return page;
        }

        /// <summary>
        /// The newest cards, of one kind when type is given; Highlights are the cards of the
        /// listings with a level above 0.
        /// </summary>
        public static ActivityStreamViewModel Stream(PortalApp app, string type, int skip, int take)
        {
            IEnumerable<CardViewModel> cards = app.Cards;
            if (type == "Highlights")
            {
                cards = cards.Where(c => c.ItemType == "Listing" && app.Listings.Any(l => l.Id == c.ItemId && l.Level > 0));
            }
            else if (!string.IsNullOrEmpty(type))
            {
                cards = cards.Where(c => c.ItemType == type);
            }
            return new ActivityStreamViewModel { AppId = app.Settings.Id, Cards = cards.OrderByDescending(c => c.Touched).Skip(skip).Take(take).ToList() };
        }
    }

    public static class Search
    {
        /// <summary>
        /// Listings and news holding every word of the query (any case) in their name, headline
        /// or texts, listings first, as cards; an empty query finds nothing.
        /// </summary>
        public static List<CardViewModel> Find(PortalApp app, string query)
        {
            var words = (query ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool Matches(params string[] texts) => words.Length > 0 && words.All(w => texts.Any(t => t != null && t.IndexOf(w, StringComparison.CurrentCultureIgnoreCase) >= 0));
            string Property(Listing l, string key) => l.Properties != null && l.Properties.TryGetValue(key, out var value) ? value : null;
            return app.Listings.Where(l => Matches(l.Name, Property(l, "ShortDescription"), Property(l, "LongDescription")))
                .Select(l => new CardViewModel { ItemType = "Listing", ItemId = l.Id, Title = l.Name, Summary = Property(l, "ShortDescription") })
                .Concat(app.News.Where(n => Matches(n.HeadLine, n.Message)).OrderByDescending(n => n.Created)
                    .Select(n => new CardViewModel { ItemType = n.Kind, ItemId = n.Id, ParentId = n.BelongsToId, Title = n.HeadLine, Summary = n.Message }))
                .ToList();
        }
    }

    /// <summary>The raffle rules: draws while it runs, from its undrawn tickets; a prize is redeemed once.</summary>
    public static class Raffles
    {
        /// <summary>A ticket drawn at random, or null when the raffle is not running or has no tickets left.</summary>
        public static TicketViewModel Draw(PortalApp app, SytaTia.Models.Std.Raffle.Raffle raffle, Random random, DateTime now)
        {
            var left = raffle.Tickets.Where(t => !t.Drawn).ToList();
            if (now < raffle.Start || now > raffle.End || left.Count == 0)
            {
                return null;
            }
            var ticket = left[random.Next(left.Count)];
            ticket.Drawn = true;
            return new TicketViewModel(ticket, app.Settings.Id, raffle.Id, ticket.ImageId);
        }

        /// <summary>Redeems a drawn prize; false for a blank, an undrawn or an already redeemed ticket.</summary>
        public static bool Void(SytaTia.Models.Std.Raffle.Raffle raffle, string ticketId)
        {
            var ticket = raffle.Tickets.FirstOrDefault(t => t.Id == ticketId);
            if (ticket == null || !ticket.Drawn || !ticket.Prize || ticket.Voided)
            {
                return false;
            }
            ticket.Voided = true;
            return true;
        }
    }

    public class PortalData
    {
        public List<PortalApp> Apps { get; set; } = new List<PortalApp>();

        public static PortalData Load(string path) => JsonConvert.DeserializeObject<PortalData>(File.ReadAllText(path));
    }

    public static class PortalServer
    {
        /// <summary>The data the running portal serves and keeps what is posted in.</summary>
        public static PortalData Data { get; private set; }

        static T Body<T>(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEndAsync().GetAwaiter().GetResult());
            }
        }

        static IResult Json(object value) => Results.Text(JsonConvert.SerializeObject(value), "application/json");

        /// <summary>Starts the portal on url (e.g. http://127.0.0.1:5080) with the data at dataFile.</summary>
        public static WebApplication Start(string url, string dataFile)
        {
            var data = Data = PortalData.Load(dataFile);
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add(url);

            PortalApp Find(string key) => data.Apps.FirstOrDefault(a => a.Key == key);
            var api = app.MapGroup("/api/apps/{key}");
            api.AddEndpointFilter(async (context, next) =>
                Find((string)context.HttpContext.Request.RouteValues["key"]) == null ? Results.NotFound() : await next(context));

            api.MapGet("/settings", (string key) => Json(Find(key).Settings));

            api.MapGet("/stream", (string key, string type, int skip, int take) => Json(Queries.Stream(Find(key), type, skip, take)));

            api.MapGet("/categories/{id}", (string key, string id) =>
                Queries.FindCategory(Find(key), id) is Category category ? Json(category) : Results.NotFound());

            api.MapGet("/banners/{id}", (string key, string id) =>
                (Queries.FindCategory(Find(key), id) as PortalCategory)?.Banner is Banner banner ? Json(banner) : Results.NotFound());

            api.MapGet("/listings", (HttpRequest request, string key, string category, string sort, double? lat, double? lng, int skip, int take) =>
                Json(Queries.ListingList(Find(key), category, request.Query.Where(q => q.Key.StartsWith("filter.")).ToDictionary(q => q.Key.Substring(7), q => q.Value.ToString()),
                    sort, lat, lng, DateTime.Now, skip, take)));

            api.MapGet("/listings/{id}", (string key, string id) =>
            {
                var portal = Find(key);
                var listing = portal.Listings.FirstOrDefault(l => l.Id == id);
                if (listing == null)
                {
                    return Results.NotFound();
                }
                var rating = portal.Rating(id);
                return Json(new { Listing = listing, RatingAverage = rating.Average, RatingCount = rating.Count, listing.WorkingHours });
            });

            api.MapGet("/news/{id}", (string key, string id) =>
                Find(key).News.FirstOrDefault(n => n.Id == id) is PortalNews news ? Json(news) : Results.NotFound());

            api.MapGet("/pages/{id}", (string key, string id) =>
                Find(key).Pages.TryGetValue(id, out var page) ? Json(page) : Results.NotFound());

            SytaTia.Models.Std.Raffle.Raffle Raffle(string key, string id) => Find(key).Raffles.FirstOrDefault(r => r.Id == id);
            var random = new Random();

            // The raffle without its tickets.
            api.MapGet("/raffles/{id}", (string key, string id) =>
            {
                var raffle = Raffle(key, id);
                return raffle == null ? Results.NotFound() : Json(new SytaTia.Models.Std.Raffle.Raffle
                {
                    Id = raffle.Id, Name = raffle.Name, Created = raffle.Created, Description = raffle.Description, LegalNotice = raffle.LegalNotice,
                    RedeemNotice = raffle.RedeemNotice, Start = raffle.Start, End = raffle.End, Pictures = raffle.Pictures
                });
            });

            api.MapPost("/raffles/{id}/tickets", (string key, string id) =>
            {
                var raffle = Raffle(key, id);
                lock (random)
                {
                    var ticket = raffle == null ? null : Raffles.Draw(Find(key), raffle, random, DateTime.Now);
                    return ticket == null ? Results.Conflict() : Json(ticket);
                }
            });

            api.MapPost("/raffles/{id}/tickets/{ticketId}/void", (string key, string id, string ticketId) =>
            {
                var raffle = Raffle(key, id);
                return raffle != null && Raffles.Void(raffle, ticketId) ? Results.Ok() : Results.Conflict();
            });

            api.MapGet("/search", (string key, string q) => Json(Search.Find(Find(key), q)));

            api.MapGet("/listings/{id}/reviews", (string key, string id) =>
            {
                var portal = Find(key);
                return Json(portal.Reviews.Where(r => r.IsApproved && portal.ReviewListing.TryGetValue(r.Id, out var of) && of == id).OrderByDescending(r => r.Created));
            });

            // A new review waits for approval before it is shown.
            api.MapPost("/listings/{id}/reviews", (HttpRequest request, string key, string id) =>
            {
                var portal = Find(key);
                if (portal.Listings.All(l => l.Id != id))
                {
                    return Results.NotFound();
                }
                var review = Body<ReviewViewModel>(request);
                review.Id = Guid.NewGuid().ToString("N");
                review.Created = DateTime.Now;
                review.IsApproved = false;
                review.Rating = Math.Min(5, Math.Max(1, review.Rating));
                portal.Reviews.Add(review);
                portal.ReviewListing[review.Id] = id;
                Console.WriteLine($"[portal] review {review.Id} for listing {id} by {review.Autor} waits for approval");
                return Json(review);
            });

            api.MapPost("/reviews/{id}/approve", (string key, string id) =>
            {
                var review = Find(key).Reviews.FirstOrDefault(r => r.Id == id);
                if (review == null)
                {
                    return Results.NotFound();
                }
                review.IsApproved = true;
                return Json(review);
            });

            api.MapPost("/listings/{id}/bookings/{kind}", (HttpRequest request, string key, string id, string kind) =>
            {
                var portal = Find(key);
                if (portal.Listings.All(l => l.Id != id) || !new[] { "table", "room", "appointment" }.Contains(kind))
                {
                    return Results.NotFound();
                }
                var booking = new Booking { ListingId = id, Kind = kind, Request = Body<Newtonsoft.Json.Linq.JObject>(request) };
                portal.Bookings.Add(booking);
                return Json(booking);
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
    }
}
