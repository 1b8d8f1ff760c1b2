using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.Types;
using SytaTia.XForms.Models;
using SytaTia.XForms.Models.Enums;
using SytaTia.XForms.Services;
using Xamarin.Forms;
using MenuItem = SytaTia.XForms.Models.MenuItem;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// The side menu: the app's entries from the portal settings; a tap opens the entry's screen
    /// as the new Detail.
    /// </summary>
    public class MenuViewModel : ViewModelBase
    {
        ObservableCollection<MenuItem> menuItems = new ObservableCollection<MenuItem>();

        public ObservableCollection<MenuItem> MenuItems
        {
            get => menuItems;
            set
            {
                menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        public ICommand ItemSelectedCommand => new Command<MenuItem>(async item => await OpenAsync(item));

        public override async Task InitializeAsync(object navigationData)
        {
            var settings = await ApiClient.GetNativeAppSettings();
            MenuItems = new ObservableCollection<MenuItem>((settings?.Menu ?? Enumerable.Empty<SytaTia.Models.Std.ViewModels.Menu>()).Select(m => new MenuItem(m)));
        }

        /// <summary>
        /// Opens the entry's screen; a disabled entry does nothing.
        /// </summary>
        public Task OpenAsync(MenuItem item)
        {
            if (item == null || !item.IsEnabled)
            {
                return Task.CompletedTask;
            }
            var menu = item.Menu;
            switch (item.MenuItemType)
            {
                case MenuItemType.Home:
                    return NavigationService.NavigateToRootAsync(typeof(LatestListViewModel));
                case MenuItemType.ButtonMenu:
                    return NavigationService.NavigateToRootAsync(typeof(ButtonViewModel), menu);
                case MenuItemType.Listing:
                    return NavigationService.NavigateToRootAsync(typeof(CategoryViewModel), menu);
                case MenuItemType.Highlights:
                case MenuItemType.News:
                case MenuItemType.Events:
                case MenuItemType.Offer:
                    return NavigationService.NavigateToRootAsync(typeof(ListingListViewModel), new ListingListViewModelNavigationParameter
                    {
                        CategoryId = menu.ItemId,
                        CategoryTitle = menu.Title,
                        ListType = ListType.Latest,
                        ItemType = item.MenuItemType.ToString()
                    });
                case MenuItemType.Page:
                case MenuItemType.Imprint:
                case MenuItemType.Contact:
                    return NavigationService.NavigateToRootAsync(typeof(PageViewModel), menu);
                case MenuItemType.Search:
                    return NavigationService.NavigateToRootAsync(typeof(SearchViewModel));
                default:
                    return NavigationService.NavigateToRootAsync(typeof(BlankViewModel));
            }
        }
    }
}
