using System;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Models.Enums;

namespace SytaTia.XForms.Models
{
    /// <summary>
    /// One row of the side menu, built from the portal's menu entry; an unknown kind shows as a
    /// disabled Blank row.
    /// </summary>
    public class MenuItem
    {
        public MenuItem(Menu menu)
        {
            Menu = menu;
            Title = menu.Title;
            IsEnabled = Enum.TryParse(menu.Type, true, out MenuItemType type) && menu.IsEnabled;
            MenuItemType = type;
        }

        public Menu Menu { get; }
        public string Title { get; }
        public MenuItemType MenuItemType { get; }
        public bool IsEnabled { get; }
        /// <summary>As a button on a button page.</summary>
        public string Name => Title;
        public string Icon => Menu.Icon;
    }
}
