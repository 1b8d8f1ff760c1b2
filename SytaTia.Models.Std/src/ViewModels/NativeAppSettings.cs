/*
 * Per-app settings bundle: id, name, gallery, created and modified times, the default listing
 * header picture, and menu entries. Hyperlinks uses the Base Hyperlink type, named with its full
 * namespace.
 */
using System;
using System.Collections.Generic;

using System.Web;
using SytaTia.Models.Std;
using SytaTia.Models.Std.ViewModels;
using System.Net.NetworkInformation;
using SytaTia.Models.Std.OrderModels;

namespace SytaTia.Models.Std.ViewModels
{
    public class NativeAppSettings
    {
        public String Id { get; set; }
        public String Name { get; set; }
        public GalleryViewModel Gallery { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public Picture ListingDefaultHeader { get; set; }
        public List<Menu> Menu { get; set; }
        /// <summary>The app's own pages elsewhere, e.g. on Facebook.</summary>
        public List<SytaTia.Models.Std.Base.Hyperlink> Hyperlinks { get; set; }
    }
}
