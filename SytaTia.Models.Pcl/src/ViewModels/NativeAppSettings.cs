/*
 * Settings for a native app: its id and name, gallery, creation and change times, default listing
 * header picture and menu entries.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.ViewModels
{
    public class NativeAppSettings
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public GalleryViewModel Gallery { get; set; }

        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }

        public Picture ListingDefaultHeader { get; set; }
        public List<Menu> Menu { get; set; }
    }
}
