using System;
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.ViewModels
{
    /// <summary>
    /// One entry of the app's menu: its kind (a MenuItemType name), the item it opens (category,
    /// page or URL) and, for a button menu, its groups or buttons.
    /// </summary>
    public class Menu
    {
        public String Title { get; set; }
        public String Type { get; set; }
        public String ItemId { get; set; }
        public String Icon { get; set; }
        public Boolean IsEnabled { get; set; } = true;
        public List<Menu> Children { get; set; }
    }
}
