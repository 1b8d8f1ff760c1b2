/*
 * Contract for one card: parent and item ids, type, size, text, image, icon and touch time.
 * ImageUrl is get-only, unlike the settable ImagePath.
 */
using System;

namespace SytaTia.Models.Std.ViewModels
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
        System.DateTime Touched { get; set; }

    }
}
