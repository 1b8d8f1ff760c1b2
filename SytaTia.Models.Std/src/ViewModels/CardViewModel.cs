using System;

namespace SytaTia.Models.Std.ViewModels
{
    /// <summary>
    /// One card of an activity stream; ImageUrl is empty when the card has no image, so the list
    /// shows the small cell.
    /// </summary>
    public class CardViewModel : ICardViewModel
    {
        public string ParentId { get; set; }
        public string ItemId { get; set; }
        public string ItemType { get; set; }
        public int CardSize { get; set; }
        public string Summary { get; set; }
        public string ImagePath { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Icon { get; set; }
        public DateTime Touched { get; set; }

        /// <summary>
        /// An absolute ImagePath is kept; a relative one is read below the media host.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                if (String.IsNullOrWhiteSpace(this.ImagePath))
                {
                    return "";
                }
                return this.ImagePath.StartsWith("http") ? this.ImagePath : "https://media.example/Public_Data/" + this.ImagePath.TrimStart('/');
            }
        }
    }
}
