namespace SytaTia.Models.Pcl.ViewModels
{
    /// <summary>
    /// A category's banner: the image and the link it opens.
    /// </summary>
    public class Banner
    {
        public string ImageUrl { get; set; }
        public string Link { get; set; }
    }
}
