/*
 * Shows a menu entry's children as groups of buttons. InitializeAsync turns each child menu into a
 * ButtonGroup, which holds that child's own children as MenuItems, and opens the first group. Each
 * group is itself an observable collection that holds its buttons only while it is open. Setting
 * ActiveBtnGroup, whether from a header tap or at start, empties every group and refills the
 * chosen one, so only that group lists its buttons.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.ViewModels;
using Xamarin.Forms;
using Menu = SytaTia.Models.Std.ViewModels.Menu;
using MenuItem = SytaTia.XForms.Models.MenuItem;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A group of a button menu; it lists its buttons while it is the open group.
    /// </summary>
    public class ButtonGroup : ObservableCollection<MenuItem>
    {
        public ButtonGroup(Menu menu, ButtonViewModel owner)
        {
            Name = menu.Title;
            Icon = menu.Icon;
            // Buttons keeps the full list for the group's whole life, while the collection itself
            // stays empty until the group opens. A null Children gives a group with no buttons.
            Buttons = (menu.Children ?? new List<Menu>()).Select(m => new MenuItem(m)).ToList();
            // The header tap goes through the owner's setter, so opening this group empties all
            // the others.
            HeaderSelectedCommand = new Command(() => owner.ActiveBtnGroup = this);
        }

        public string Name { get; }
        public string Icon { get; }
        public List<MenuItem> Buttons { get; }
        public ICommand HeaderSelectedCommand { get; }
    }

    /// <summary>
    /// A button menu entry: its groups of buttons, one group open at a time; a button opens its
    /// screen as the menu's entries do.
    /// </summary>
    public class ButtonViewModel : ViewModelBase
    {
        string pageTitle;
        ObservableCollection<ButtonGroup> buttonGroups = new ObservableCollection<ButtonGroup>();
        ButtonGroup activeBtnGroup;

        public string PageTitle { get => pageTitle; set { pageTitle = value; RaisePropertyChanged(() => PageTitle); } }
        public ObservableCollection<ButtonGroup> ButtonGroups { get => buttonGroups; set { buttonGroups = value; RaisePropertyChanged(() => ButtonGroups); } }

        public ButtonGroup ActiveBtnGroup
        {
            get => activeBtnGroup;
            set
            {
                activeBtnGroup = value;
                foreach (var group in ButtonGroups)
                {
                    group.Clear();
                    // Setting null, as happens when the menu has no groups, leaves every group
                    // empty.
                    if (group == value)
                    {
                        group.Buttons.ForEach(group.Add);
                    }
                }
                RaisePropertyChanged(() => ActiveBtnGroup);
            }
        }

        public ICommand ItemSelectedCommand => new Command<MenuItem>(async item => await OpenMenuItemAsync(item, false));

        public override Task InitializeAsync(object navigationData)
        {
            var menu = (Menu)navigationData;
            PageTitle = menu.Title;
            ButtonGroups = new ObservableCollection<ButtonGroup>((menu.Children ?? new List<Menu>()).Select(m => new ButtonGroup(m, this)));
            ActiveBtnGroup = ButtonGroups.FirstOrDefault();
            return Task.CompletedTask;
        }
    }
}
