/*
 * Settable counterpart of the listing detail values, filled by a caller instead of wrapping a
 * Listing. Only the two descriptions and the Exists flags are derived: each flag tests its string
 * for whitespace on every read, and the descriptions cross-reference each other's private backing
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using SytaTia.Models.Std;
using SytaTia.Models.Std.Base;
using SytaTia.Models.Std.WorkingHours;


namespace SytaTia.Models.Std.ViewModels
{
    public class ListingViewDetailsVM
    {
        #region properties

        private String longDescription { get; set; }
        private String shortDescription { get; set; }

        // listing properties
        public string Id { get; set; }
        public string Name { get; set; }
        public string StreetZipCity { get; set; }
        public Boolean BackgroundExists { get; set; } 
        public String BackgroundUrl { get; set; }
        public String BackgroundUrlWidthHeight { get; set; }
        public Boolean LogoExists { get; set; }
        public String LogoUrl { get; set; }
        public String LogoUrlWidthHeight { get; set; }

        public String LongDescription
        {
            get
            {
                // When both are non-empty, every occurrence of the short text is removed; for
                // example, long AB rest and short AB give rest with a leading space. Otherwise the
                // stored long text, possibly null, is returned.
                if (!String.IsNullOrEmpty(longDescription) && !String.IsNullOrEmpty(shortDescription))
                {
                    return longDescription.Replace(shortDescription, "");
                }
                else
                {
                    return longDescription;
                }
            }
            set
            {
                longDescription = value;
            }
        }

        public String ShortDescription {
            get {
                // Falls back to LongDescription when no short text is stored. That getter then
                // returns the long text unchanged, so a missing short description yields the whole
                // long one.
                return String.IsNullOrEmpty(shortDescription) ? LongDescription : shortDescription;
            }
            set
            {
                shortDescription = value;
            }
        }

        /// <summary>
        /// Goes through the fallback above, so it is true whenever only a long description exists.
        /// </summary>
        public Boolean ShortDescriptionExists { get { return !String.IsNullOrWhiteSpace(this.ShortDescription); } }
        public Boolean Pano { get; set; }
        public String Phone { get; set; }
        public Boolean PhoneExists { get { return !String.IsNullOrWhiteSpace(this.Phone); } }
        public List<Picture> Pictures { get; set; }
        public ObservableCollection<Hyperlink> Hyperlinks { get; set; }
        public String Email { get; set; }
        public Boolean EmailExists { get { return !String.IsNullOrWhiteSpace(this.Email); } }
        public String Website { get; set; }
        public Boolean WebsiteExists { get { return !String.IsNullOrWhiteSpace(this.Website); } }
        public double Latitude { get; set; }

        public double Longitude { get; set; }
        public double RatingAverage { get; set; }
        public double RatingCount { get; set; }
        public WorkingHours.WorkingHours Today { get; set; }
        public Boolean OpeningHoursExists { get; set; }
        public Boolean IsOpen { get; set; }


        #endregion properties

        #region constructor
        
        public ListingViewDetailsVM()
        {
            // Explicitly false, the same as the bool default.
            Pano = false;
        }
        
        #endregion constructor
    }
}
