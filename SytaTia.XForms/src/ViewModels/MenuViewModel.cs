/*
 * Loads the menu entries from the portal's native app settings at initialization and wraps each in
 * a MenuItem, keeping the server's order. Selecting an entry hands it to OpenMenuItemAsync with
 * true.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.XForms.Models;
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

        public ICommand ItemSelectedCommand => new Command<MenuItem>(async item => await OpenMenuItemAsync(item, true));

        public override async Task InitializeAsync(object navigationData)
        {
            var settings = await ApiClient.GetNativeAppSettings();
            // Null settings or a null Menu give an empty menu instead of an exception.
            MenuItems = new ObservableCollection<MenuItem>((settings?.Menu ?? Enumerable.Empty<SytaTia.Models.Std.ViewModels.Menu>()).Select(m => new MenuItem(m)));
        }
    }
}
