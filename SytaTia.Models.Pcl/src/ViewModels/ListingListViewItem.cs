/*
 * Flattens a ListingSimpleViewModel into display values for one row of a listing list. The
 * constructor copies the fields, builds address strings and image URLs, and sets the Exists flags
 * and contact values from the listing's hyperlinks and properties; the read-only properties then
 * derive labels and a sized background URL from them. ImageWidth, ImageHeight, IsOpen and
 * OpeningHoursExists are not set by the constructor.
 */
using System;
using System.Collections.Generic;
using SytaTia.Models.Pcl.Base;
using SytaTia.Models.Pcl.Types;
using System.Linq;

namespace SytaTia.Models.Pcl.ViewModels
{
    public class ListingListViewItem
    {
        public ListingListViewItem()
        {
        }

        public ListingListViewItem(ListingSimpleViewModel listing, string appId)
        {
            Id = listing.Id;
            RatingAverage = listing.RatingAverage;
            Hyperlinks = listing.Hyperlinks;
            Level = listing.Level;
            Name = listing.Name;
            Street = listing.Street;
            // ZipCity is always Zip and City; StreetZipCity adds the street with a comma only when
            // one is present, e.g. "Main 1, 1010 Town" versus "1010 Town".
            ZipCity = string.Format("{0} {1}", listing.Zip, listing.City);
            if (!string.IsNullOrEmpty(listing.Street))
                StreetZipCity = string.Format("{0}, {1} {2}", listing.Street, listing.Zip, listing.City);
            else
                StreetZipCity = string.Format("{0} {1}", listing.Zip, listing.City);
            Latitude = listing.Latitude;
            Longitude = listing.Longitude;
            PanoExists = listing.Pano;
            Properties = listing.Properties;
            Distance = listing.Distance;

            // A logo URL is built only when the logo has a non-blank file name and both Id and
            // appId are present; otherwise LogoUrl stays null and LogoExists is false.
            if (!string.IsNullOrWhiteSpace(listing.Logo?.FileName) && !string.IsNullOrEmpty(Id) && !string.IsNullOrWhiteSpace(appId))
            {
                LogoUrl = string.Format("https://api.example/Public_Data/{0}/Listing/{1}/img/{2}", appId, Id, listing.Logo?.FileName);
                LogoExists = true;
            }
            else
                LogoExists = false;

            if (!string.IsNullOrWhiteSpace(listing.Background?.FileName) && !string.IsNullOrEmpty(Id) && !string.IsNullOrWhiteSpace(appId))
            {
                BackgroundUrl = string.Format("https://api.example/Public_Data/{0}/Listing/{1}/img/{2}", appId, Id, listing.Background?.FileName);
                BackgroundExists = true;
            }
            else
                BackgroundExists = false;

            if (Hyperlinks != null)
            {
                // Both checks look at the first Email hyperlink only: it must have an Href, and
                // Email is that address with any "mailto:" removed, else an empty string; when
                // Hyperlinks is null, EmailExists stays false and Email stays null.
                EmailExists = Hyperlinks.Any(item => item.Type == HyperlinkType.Email) && Hyperlinks.Find(item => item.Type == HyperlinkType.Email).Href != null;
                Email = EmailExists == false ? "" : Hyperlinks.Find(item => item.Type == HyperlinkType.Email)?.Href?.ToString().Replace("mailto:", "");

                WebsiteExists = Hyperlinks.Any(item => item.Type == HyperlinkType.Website) && Hyperlinks.Find(item => item.Type == HyperlinkType.Website).Href != null;
                Website = WebsiteExists == false ? "" : Hyperlinks.Find(item => item.Type == HyperlinkType.Website)?.Href?.ToString();
            }

            if (Properties != null)
            {
                // A Phone key holding an empty value still counts as no phone, so PhoneExists is
                // reset below.
                PhoneExists = Properties.ContainsKey("Phone");
                Phone = PhoneExists == false ? "" : Properties["Phone"];
                if (string.IsNullOrEmpty(Phone))
                    PhoneExists = false;
            }
        }

        public string BackgroundUrlWidthHeight
        {
            get
            {
                if (BackgroundExists == false)
                    return "";
                // Appends a resize query (width 1080, height ratio 0.56, centred crop) to
                // BackgroundUrl; empty when there is no background.
                return BackgroundUrl + "?heightratio=0.56&width=1080&mode=crop&anchor=center";
            }
        }

        /// <summary>
        /// Private references to the listing's own list and dictionary, used by the constructor to
        /// fill the contact fields.
        /// </summary>
        List<Hyperlink> Hyperlinks { get; set; }
        Dictionary<string, string> Properties { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string ZipCity { get; set; }
        public string StreetZipCity { get; set; }
        public string LogoUrl { get; set; }
        public bool LogoExists { get; set; }
        public bool BackgroundExists { get; set; }
        public string BackgroundUrl { get; set; }
        public int Level { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Distance { get; set; }

        public bool ShowDistanceLabel
        {
            get
            {
                if (Distance > 0)
                    return true;
                else
                    return false;
            }
        }

        public string DistanceLabel
        {
            get
            {
                var distanceLabel = string.Empty;
                if (Distance == 0)
                    return distanceLabel;

                // Distance is read as kilometres: 0.9 and above prints one decimal in km, e.g.
                // 1.234 gives 1.2km with a culture-dependent decimal mark, while below that it
                // prints whole metres, e.g. 0.45 gives 450m; exactly 0 gives an empty label.
                if (Distance >= 0.9)
                    return string.Format("{0:0.0}km", Distance);
                else
                {
                    return string.Format("{0:0}m", Distance * 1000);
                }
            }
        }

        public bool ShowRatingAverageLabel
        {
            get
            {
                if (RatingAverage > 0)
                    return true;
                else
                    return false;
            }
        }

        public string RatingAverageLabel
        {
            get
            {
                // Prints the average with one decimal after a ∅ sign, e.g. 4.26 gives "∅4.3"; an
                // average of 0 or below shows nothing.
                if (RatingAverage > 0)
                    return string.Format("∅{0:0.0}", RatingAverage);
                else
                    return string.Empty;
            }
        }

        public bool PanoExists { get; set; }
        public double RatingAverage { get; set; }
        public double ImageWidth { get; set; }
        public double ImageHeight { get; set; }

        public bool EmailExists { get; set; }
        public string Email { get; set; }
        public bool PhoneExists { get; set; }
        public string Phone { get; set; }
        public bool WebsiteExists { get; set; }
        public string Website { get; set; }

        public bool IsOpen { get; set; }
        public bool OpeningHoursExists { get; set; }
    }
}
