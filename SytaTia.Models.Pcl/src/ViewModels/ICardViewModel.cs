/*
 * Contract for one card in a stream, linked to its parent and item; ImageUrl is read-only while
 * ImagePath can be set.
 */
using System;

namespace SytaTia.Models.Pcl.ViewModels
{
    public interface ICardViewModel
    {
        string ParentId { get; set; }
        string ItemId { get; set; }
        string ItemType { get; set; }

        int CardSize { get; set; }

        string Summary { get; set; }
        string ImageUrl { get; }
        string ImagePath { get; set; }
        string Title { get; set; }
        string Subtitle { get; set; }
        string Icon { get; set; }

        DateTime Touched { get; set; }
    }
}
