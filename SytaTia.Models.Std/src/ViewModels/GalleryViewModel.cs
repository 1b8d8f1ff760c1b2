using System.Collections.Generic;

namespace SytaTia.Models.Std.ViewModels
{
    /// <summary>
    /// The app's picture gallery.
    /// </summary>
    public class GalleryViewModel
    {
        public List<Picture> Pictures { get; set; }
    }
}
