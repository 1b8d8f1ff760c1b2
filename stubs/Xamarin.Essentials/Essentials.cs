// Stand-in for Xamarin.Essentials (its netstandard build throws for every device feature): device
// actions are recorded in DeviceLog and printed for the phone host; geocoding reads places.json;
// the position is the one the host sets; distances are computed for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>What the phone would have opened, dialled or shown, newest last.</summary>
    public static class DeviceLog
    {
        public static List<string> Entries { get; } = new List<string>();

        public static void Record(string entry)
        {
            Entries.Add(entry);
            Console.WriteLine("[device] " + entry);
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message = null) : base(message) { }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            DeviceLog.Record("dial " + number);
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            DeviceLog.Record("open " + new Uri(uri).OriginalString);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Uri uri) => OpenAsync(uri.ToString());
    }

    public enum DistanceUnits { Kilometers }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>Great-circle (haversine) distance.</summary>
        public static double CalculateDistance(double latitudeStart, double longitudeStart, double latitudeEnd, double longitudeEnd, DistanceUnits units)
        {
            // The units argument is ignored and the result is always in kilometres. In
            // Xamarin.Essentials DistanceUnits also has Miles, and the method converts to the unit
            // asked for.
            const double earthRadiusKm = 6371.0;
            double rad(double d) => d * Math.PI / 180.0;
            var dLat = rad(latitudeEnd - latitudeStart);
            var dLon = rad(longitudeEnd - longitudeStart);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(rad(latitudeStart)) * Math.Cos(rad(latitudeEnd)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return earthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }

    public class Placemark
    {
        public string Thoroughfare { get; set; }
        public Location Location { get; set; }
    }

    public enum NavigationMode { None, Default, Bicycling, Driving, Transit, Walking }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options = null)
            => OpenAsync(location.Latitude, location.Longitude, options);

        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options = null)
        {
            DeviceLog.Record(FormattableString.Invariant($"map {latitude},{longitude} {options?.Name} {options?.NavigationMode}").TrimEnd());
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options = null)
            => OpenAsync(placemark.Location, options);
    }

    public static class Geocoding
    {
        class Place
        {
            public string Street { get; set; }
            public string Zip { get; set; }
            public string City { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
        }

        static readonly Lazy<List<Place>> places = new Lazy<List<Place>>(() =>
        {
            using (var reader = new StreamReader(typeof(Geocoding).Assembly.GetManifestResourceStream("places.json")))
            {
                return JsonConvert.DeserializeObject<List<Place>>(reader.ReadToEnd());
            }
        });

        static string Normalize(string s) => string.Join(" ", (s ?? "").ToLowerInvariant().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// A place matches when the address holds its street and its zip or city as whole words,
        /// case aside; an unknown address gives an empty list.
        /// </summary>
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            var query = " " + Normalize(address) + " ";
            bool Holds(string part) => query.Contains(" " + Normalize(part) + " ");
            var found = places.Value
                .Where(p => Holds(p.Street) && (Holds(p.Zip) || Holds(p.City)))
                .Select(p => new Location(p.Latitude, p.Longitude))
                .ToList();
            return Task.FromResult<IEnumerable<Location>>(found);
        }
    }

    public static class Geolocation
    {
        /// <summary>The device position, as the host sets it; null when the device has no fix.</summary>
        public static Location Current { get; set; }

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Current);
    }
}
