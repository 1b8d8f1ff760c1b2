/*
 * Wraps one Listing and an app id to present a listing's detail page. The constructor stores both,
 * takes the rating figures and writes each picture's Url from the app id, listing id and file
 * name; most other properties read the wrapped listing on each access, so they need that
 * constructor rather than the empty one. Today, OpeningHoursExists and IsOpen are left for callers
 * to set.
 */
using System;
using System.Collections.Generic;
using SytaTia.Models.Pcl.Base;
using SytaTia.Models.Pcl.Types;
using SytaTia.Models.Pcl.WorkingHours;
using System.Text.RegularExpressions;
using System.Globalization;

namespace SytaTia.Models.Pcl.ViewModels
{
    public class ListingViewDetails
    {
        public ListingViewDetails()
        {
        }

        public ListingViewDetails(Listing listing, string appId, double ratingAverage, int ratingCount)
        {
            _listing = listing;
            _appId = appId;
            // Pictures is the listing's own list, so the Urls written below are also seen through
            // _listing, which BackgroundUrl and LogoUrl rely on.
            Pictures = _listing.Pictures;
            
            RatingAverage = ratingAverage;
            RatingCount = ratingCount;

            if (_listing.Pictures != null)
            {
                foreach (var pic in Pictures)
                {
                    pic.Url = string.Format("https://api.example/Public_Data/{0}/Listing/{1}/img/{2}", _appId, _listing.Id, pic.FileName);
                }
            }
        }

        Listing _listing { get; set; }
        string _appId { get; set; }

        public List<Picture> Pictures { get; set; }
        public List<Hyperlink> Hyperlinks => _listing.Hyperlinks ?? null;
        public Category Category => _listing.Category;
        public bool Pano => _listing.Pano;
        public string Id => _listing.Id;
        public string Name => _listing.Name;
        public string StreetZipCity
        {
            get
            {
                // Without a street only Zip and City are printed; with one, the street is followed
                // by a comma and a line break, e.g. Main 1 on one line and 1010 Town on the next.
                if (string.IsNullOrEmpty(_listing.Address?.Street))
                    return string.Format("{1} {2}", _listing.Address?.Street, _listing.Address?.Zip, _listing.Address?.City);
                else
                    return string.Format("{0}, \n{1} {2}", _listing.Address?.Street, _listing.Address?.Zip, _listing.Address?.City);
            }
        }

        /// <summary>
        /// Background
        /// </summary>
        public bool BackgroundExists
        {
            get
            {
                // True only when the first Gallery picture has a non-blank file name and both Id
                // and the app id are set.
                if (
                        !string.IsNullOrWhiteSpace(
                            _listing?
                                .Pictures?
                                .Find(image => image.Type == ImageType.Gallery)?
                                .FileName
                        ) &&
                        !string.IsNullOrEmpty(Id) &&
                        !string.IsNullOrWhiteSpace(_appId)
                    )
                    return true;
                return false;
            }
        }
        public string BackgroundUrl
        {
            get
            {
                if (BackgroundExists)
                {
                    // BackgroundExists has already found this picture, so Find does not return
                    // null here; the Url is the one filled in by the constructor.
                    return _listing?.Pictures?.Find(image => image.Type == ImageType.Gallery).Url;
                }

                return "";
            }
        }
        public string BackgroundUrlWidthHeight
        {
            get
            {
                if (BackgroundExists == false)
                    return "";
                // Adds a resize query (width 1080, height ratio 0.56, quality 50, centred crop);
                // empty string when there is no background.
                return BackgroundUrl + "?heightratio=0.56&width=1080&mode=crop&quality=50&anchor=center";
            }
        }


        /// <summary>
        /// Logo
        /// </summary>
        public bool LogoExists
        {
            get
            {
                // Same test as BackgroundExists, applied to the first Logo picture.
                if (
                        !string.IsNullOrWhiteSpace(
                            _listing?
                                .Pictures?
                                .Find(image => image.Type == ImageType.Logo)?
                                .FileName
                        ) &&
                        !string.IsNullOrEmpty(Id) &&
                        !string.IsNullOrWhiteSpace(_appId)
                    )
                    return true;
                return false;
            }
        }
        public string LogoUrl
        {
            get
            {
                if (LogoExists)
                {
                    return _listing?.Pictures?.Find(image => image.Type == ImageType.Logo).Url;
                }

                return "";
            }
        }
        public string LogoUrlWidthHeight
        {
            get
            {
                if (LogoExists == false)
                    return "";
                // Square crop: height ratio 1 at width 300, centred.
                return LogoUrl + "?heightratio=1&width=300&mode=crop&anchor=center";
            }
        }

        public string ShortDescription
        {
            get
            {
                if (_listing.Properties.ContainsKey("ShortDescription"))
                    return _listing.Properties["ShortDescription"];
                else
                    return "";
            }
        }

        public string LongDescription
        {
            get
            {
                if (_listing.Properties.ContainsKey("LongDescription"))
                {
                    var longDesc = _listing.Properties["LongDescription"];
                    // Every occurrence of the short text is cut from the long one so it is not
                    // shown twice, e.g. long "Intro. More." with short "Intro." gives " More.".
                    if (!string.IsNullOrEmpty(ShortDescription) && longDesc.Contains(ShortDescription))
                        return longDesc.Replace(ShortDescription, "");
                    else
                        return longDesc;
                }
                else
                    return "";
            }
        }

        public string Phone
        {
            get
            {
                // Keeps only digits and plus signs, e.g. "+12 (3) 456-7" becomes "+1234567".
                if (_listing.Properties.ContainsKey("Phone"))
                    return new Regex("[^\\d\\+]").Replace(_listing.Properties["Phone"], "");
                else
                    return "";
            }
        }

        public string Email
        {
            get
            {
                // Uses the first Email hyperlink with "mailto:" stripped, or an empty string when
                // it has no Href; this and Website expect the listing's Hyperlinks list to be
                // non-null.
                if (_listing.Hyperlinks.Exists(item => item.Type == HyperlinkType.Email))
                    return _listing.Hyperlinks.Find(item => item.Type == HyperlinkType.Email).Href?.ToString().Replace("mailto:", "") ?? "";
                return "";
            }
        }

        public string Website
        {
            get
            {
                if (_listing.Hyperlinks.Exists(item => item.Type == HyperlinkType.Website))
                    return _listing.Hyperlinks.Find(item => item.Type == HyperlinkType.Website).Href?.ToString() ?? "";
                return "";
            }
        }

        /// <summary>
        /// Invariant culture keeps a dot as decimal mark, e.g. 48.2 gives "48.2" on any device;
        /// null when the listing has no address.
        /// </summary>
        public string Latitude => _listing.Address?.Latitude.ToString(CultureInfo.InvariantCulture);
        public string Longitude => _listing.Address?.Longitude.ToString(CultureInfo.InvariantCulture);

        public double RatingAverage { get; set; }
        public double RatingCount { get; set; }

        public WorkingHours.WorkingHours Today { get; set; }
        public bool OpeningHoursExists { get; set; }
        public bool IsOpen { get; set; }
    }
}
