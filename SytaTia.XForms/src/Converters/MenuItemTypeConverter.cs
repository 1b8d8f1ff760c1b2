/*
 * Maps a menu item type to an icon key string for display; ConvertBack returns null instead of a
 * value.
 */
using System;

using SytaTia.XForms.Models.Enums;

using Xamarin.Forms;

namespace SytaTia.XForms.Converters
{
    public class MenuItemTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast needs a boxed MenuItemType; null or any other type throws here and
            // never reaches the default icon.
            MenuItemType itemType = (MenuItemType)value;

            switch(itemType)
            {
                case MenuItemType.Blank:
                    return "md-label";
                case MenuItemType.ButtonMenu:
                    return "md-apps";
                case MenuItemType.Home:
                    return "md-home";
                // Listing, Page and Highlights share the same star icon, so their icons cannot
                // tell them apart.
                case MenuItemType.Listing:
                    return "md-star";
                case MenuItemType.Page:
                    return "md-star";
                case MenuItemType.Highlights:
                    return "md-star";
                case MenuItemType.News:
                    return "md-new-releases";
                case MenuItemType.Events:
                    return "md-event";
                case MenuItemType.Imprint:
                    return "md-gavel";
                case MenuItemType.Contact:
                    return "md-contacts";
                case MenuItemType.Search:
                    return "md-search";
                case MenuItemType.Offer:
                    return "md-local-offer";
                // Default repeats the Blank icon, so any type without its own case looks like a
                // blank item.
                default:
                    return "md-label";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
