/*
 * Flat row shape for list and search results: address parts and coordinates sit directly on the
 * row instead of in an Address object, and the row carries two separate pictures, Logo and
 * Background.
 */
using System;
using System.Collections.Generic;
using SytaTia.Models.Pcl.Base;

namespace SytaTia.Models.Pcl.ViewModels
{
    /// <summary>
    /// A listing row as the list and search calls return it; Distance is in kilometres.
    /// </summary>
    public class ListingSimpleViewModel
    {
        public String Id { get; set; }
        public String Name { get; set; }
        public double RatingAverage { get; set; }
        public List<Hyperlink> Hyperlinks { get; set; }
        public Int32 Level { get; set; }
        public String Street { get; set; }
        public String Zip { get; set; }
        public String City { get; set; }
        /// <summary>
        /// Latitude and Longitude are plain degrees as two doubles, the form
        /// Location.CalculateDistance in MapHelper takes.
        /// </summary>
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
        public Boolean Pano { get; set; }
        public Dictionary<string, string> Properties { get; set; }
        public Double Distance { get; set; }
        public Picture Logo { get; set; }
        public Picture Background { get; set; }
    }
}
