/*
 * Wraps a Listing and an app id and computes nearly every detail value from the listing on each
 * read rather than copying it. The four-argument constructor must run first: it stores both and
 * writes an absolute Url into each Picture. The logo and background getters later return that Url
 * and extend it with image resize query strings. Rating values and opening-hour fields are plain
 * settable state beside the wrapped listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SytaTia.Models.Std;
using SytaTia.Models.Std.WorkingHours;
using SytaTia.Models.Std.Base;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
using System.Text.RegularExpressions;
using System.Globalization;

namespace SytaTia.Models.Std.ViewModels
{
    public class ListingViewDetails
    {
        #region properties

        /// <summary>
        /// Read directly by most getters, so they need the four-argument constructor; the
        /// parameterless one leaves it null.
        /// </summary>
        private Listing _listing { get; set; }
        private string _appId { get; set; }
        public List<Picture> Pictures { get; set; }
        public List<Hyperlink> Hyperlinks
        {
            get
            {
                return  _listing.Hyperlinks ?? null;
            }
        }

        public Category Category
        {
            get
            {
                return _listing.Category;
            }
        }

        public Boolean Pano
        {
            get
            {
                return _listing.Pano;
            }
        }

        // listing properties
        public string Id
        {
            get
            {
                return _listing.Id;
            }
        }

        public string Name
        {
            get
            {
                return this._listing.Name;
            }
        }

        public string StreetZipCity
        {
            get
            {
                // Without a street this gives Z C; with one it gives S, then a newline, then Z C.
                // A null Address yields a single space.
                if (String.IsNullOrEmpty(this._listing.Address?.Street))
                {
					return $"{this._listing.Address?.Zip} {this._listing.Address?.City}";

				}


                return $"{this._listing.Address?.Street}, \n{this._listing.Address?.Zip} {this._listing.Address?.City}";
            }
        }

        public Boolean BackgroundExists
        {
            get
            {
                // True only when the first Gallery picture has a non-blank file name and both Id
                // and the app id are set; LogoExists applies the same test to the first Logo
                // picture.
                return !String.IsNullOrWhiteSpace(this._listing?.Pictures?.Find(image => (image.Type == ImageType.Gallery))?.FileName) && !String.IsNullOrEmpty(this.Id) && !String.IsNullOrWhiteSpace(this._appId) ? true : false;
            }
        }

        public String BackgroundUrl
        {
            get
            {
                return this.BackgroundExists ? this._listing?.Pictures?.Find(image => image.Type == ImageType.Gallery).Url : "";
            }
        }

        public String BackgroundUrlWidthHeight
        {
            get
            {
                // Appends fixed resize parameters: width 1080, height ratio 0.56, centered crop,
                // quality 50. The logo version below asks for a 300-wide square crop.
                return   this.BackgroundExists ? this.BackgroundUrl + "?heightratio=0.56&width=1080&mode=crop&quality=50&anchor=center" : "";
            }
        }

        public Boolean LogoExists
        {
            get
            {
				return !String.IsNullOrWhiteSpace(this._listing?.Pictures?.Find(image => (image.Type == ImageType.Logo))?.FileName) && !String.IsNullOrEmpty(this.Id) && !String.IsNullOrWhiteSpace(this._appId) ? true : false;
            }
        }

        public String LogoUrl
        {
            get
            {
                return this.LogoExists ? this._listing?.Pictures?.Find(image => image.Type == ImageType.Logo).Url : "";
            }
        }

        public String LogoUrlWidthHeight
        {
            get
            {
                return this.LogoExists ? this.LogoUrl + "?heightratio=1&width=300&mode=crop&anchor=center" : "";
            }
        }

        public String ShortDescription
        {
            get
            {
                // Properties must be non-null; a missing key gives an empty string.
                return this._listing.Properties.ContainsKey("ShortDescription") ? this._listing.Properties["ShortDescription"] : "";
            }
        }

        public String LongDescription
        {
            get
            {
                if (this._listing.Properties.ContainsKey("LongDescription"))
                {
                    var content = this._listing.Properties["LongDescription"];
                    // Every occurrence of the short text is removed; for example, long AB rest
                    // with short AB gives rest with a leading space.
                    if (!String.IsNullOrEmpty(this.ShortDescription) && content.Contains(this.ShortDescription))
                    {
                        return content.Replace(this.ShortDescription,"");
                    }

                    return content;

                }
                else
                {
                    return "";
                }

            }
        }

        public String Phone
        {
            get
            {
                if (this._listing.Properties.ContainsKey("Phone"))
                {
                    // Drops every character except digits and plus, so +43 (1) 234-5 becomes
                    // +4312345.
                    Regex phone = new Regex(@"[^\d\+]");
                    return phone.Replace(this._listing.Properties["Phone"],"");
                }
                else
                {
                    return "";
                }
            }
        }

        public String Email
        {
            get
            {
                // Hyperlinks must be non-null. The first Email-type link decides: a null Href
                // gives an empty string, and mailto: is stripped.
                return this._listing.Hyperlinks.Exists(item => (item.Type == HyperlinkType.Email)) ? this._listing.Hyperlinks.Find(item => item.Type == HyperlinkType.Email).Href?.ToString().Replace("mailto:","") ?? "" : "";
            }
        }

        public String Website
        {
            get
            {
                return this._listing.Hyperlinks.Exists(item => (item.Type == HyperlinkType.Website)) ? this._listing.Hyperlinks.Find(item => item.Type == HyperlinkType.Website).Href?.ToString() ?? "" : "";
            }
        }

        public String Latitude
        {
            get
            {
                // Invariant culture keeps a dot as the decimal separator; a null Address returns
                // null.
                return this._listing.Address?.Latitude.ToString(CultureInfo.InvariantCulture);
            }
        }

        public String Longitude
        {
            get
            {
                return this._listing.Address?.Longitude.ToString(CultureInfo.InvariantCulture);
            }
        }
        public double RatingAverage { get; set; }
        public double RatingCount { get; set; }
        public WorkingHours.WorkingHours Today { get; set; }
        public Boolean OpeningHoursExists { get; set; }
        public Boolean IsOpen { get; set; }

        #endregion properties

        #region constructor
        
        public ListingViewDetails()
        {
        }

        //------------------------------------------------------------
        public ListingViewDetails(Listing listing, String appId, double ratingAverage, int ratingCount)
        {
            this._listing = listing;
            this._appId = appId;
            // Pictures shares the listing's list, so the Url rewrite below also changes the
            // listing's own Picture objects.
            this.Pictures = this._listing.Pictures;
            this.RatingAverage = ratingAverage;
            // ratingCount is widened from int to double.
            this.RatingCount = ratingCount;
            if (this._listing.Pictures != null)
            {
                foreach (var item in this.Pictures)
                {
                    // Url is joined from the app id, listing id and file name without escaping.
                    // BackgroundUrl and LogoUrl return this value, so it must be set before they
                    // are read.
                    item.Url = String.Format("https://media.example/Public_Data/{0}/Listing/{1}/img/{2}", this._appId, _listing.Id, item.FileName);
                }
            }
            
            
        }
        #endregion constructor
    }
}
