using SytaTia.Models.Pcl.Types;

namespace SytaTia.Models.Pcl
{
    /// <summary>
    /// One stored image file in its role; Url is filled in by the view that knows the app and
    /// listing ids.
    /// </summary>
    public class Picture
    {
        public ImageType Type { get; set; }
        public string FileName { get; set; }
        public string Url { get; set; }
    }
}
