/*
 * Base of the view models shown here: it raises PropertyChanged from a name or from a lambda
 * naming the property, keeps IsBusy, resolves the navigation and dialog services from Locator, and
 * gives a default InitializeAsync for subclasses to override. OpenMenuItemAsync maps a menu
 * entry's type to a view model and its navigation parameter, fetching the category first for
 * listing entries. OpenCardAsync maps a card by its ItemType string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SytaTia.Models.Std;
using SytaTia.Models.Std.Types;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Models;
using SytaTia.XForms.Models.Enums;
using SytaTia.XForms.Services;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// Base of every page's view model: change notification, busy flag, the navigation and dialog
    /// services, and the initialization the navigation runs with the page's parameter.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Resolved from Locator on every access, not cached; DialogService below works the same
        /// way.
        /// </summary>
        protected INavigationService NavigationService => Locator.Resolve<INavigationService>();
        protected IDialogService DialogService => Locator.Resolve<IDialogService>();

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// The default does nothing and completes at once; subclasses override it to read their
        /// navigation parameter.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData) => Task.FromResult(false);

        /// <summary>
        /// Takes the name from a lambda such as () =&gt; IsBusy, giving "IsBusy"; a body that is
        /// not a member access makes the cast throw InvalidCastException.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);

        /// <summary>
        /// With no subscribers PropertyChanged is null, and the call does nothing.
        /// </summary>
        protected void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>
        /// Opens a menu or button entry's screen, as the Detail's new first page (root) or on top;
        /// a disabled entry does nothing. A listing entry whose category has sub-categories shows
        /// them, else the category's listings.
        /// </summary>
        protected async Task OpenMenuItemAsync(MenuItem item, bool root)
        {
            if (item == null || !item.IsEnabled)
            {
                return;
            }
            // Picks root or pushed navigation once for every case below; the cast gives the
            // conditional a single delegate type, since both methods take a Type and a parameter
            // object.
            Func<Type, object, Task> open = root ? (Func<Type, object, Task>)NavigationService.NavigateToRootAsync : NavigationService.NavigateToAsync;
            // Dereferenced only by the Listing and latest-list cases; the other cases pass it on
            // unchanged or not at all.
            var menu = item.Menu;
            switch (item.MenuItemType)
            {
                case MenuItemType.Home:
                    await open(typeof(LatestListViewModel), null);
                    break;
                case MenuItemType.ButtonMenu:
                    await open(typeof(ButtonViewModel), menu);
                    break;
                case MenuItemType.Listing:
                    Category category;
                    try
                    {
                        category = await ApiClient.GetCategory(menu.ItemId);
                    }
                    catch (Exception ex)
                    {
                        // A failed category fetch opens ErrorViewModel with the exception, and
                        // break skips the sub-category check, so nothing else is opened.
                        await open(typeof(ErrorViewModel), ex);
                        break;
                    }
                    // A null category, or null or empty Children, falls through to the listings:
                    // for example Children.Count 3 opens CategoryViewModel, while 0 opens
                    // ListingListViewModel.
                    if (category?.Children?.Count > 0)
                    {
                        await open(typeof(CategoryViewModel), category);
                    }
                    else
                    {
                        await open(typeof(ListingListViewModel), new ListingListViewModelNavigationParameter { CategoryId = menu.ItemId, CategoryTitle = menu.Title, ListType = ListType.Listing });
                    }
                    break;
                case MenuItemType.Highlights:
                case MenuItemType.News:
                case MenuItemType.Events:
                case MenuItemType.Offer:
                    await open(typeof(ListingListViewModel), new ListingListViewModelNavigationParameter
                    {
                        CategoryId = menu.ItemId,
                        CategoryTitle = menu.Title,
                        ListType = ListType.Latest,
                        ItemType = CardTypes[item.MenuItemType]
                    });
                    break;
                case MenuItemType.Page:
                case MenuItemType.Imprint:
                case MenuItemType.Contact:
                    await open(typeof(PageViewModel), menu);
                    break;
                case MenuItemType.Search:
                    await open(typeof(SearchViewModel), null);
                    break;
                case MenuItemType.AroundMe:
                    await open(typeof(AroundMeViewModel), menu);
                    break;
                case MenuItemType.Beacon:
                    await open(typeof(BeaconViewModel), null);
                    break;
                case MenuItemType.Settings:
                    await open(typeof(SettingsViewModel), null);
                    break;
                case MenuItemType.Scanner:
                    // Ignores root: the scanner page is always pushed directly, without a view
                    // model.
                    await NavigationService.PushAsync(new Pages.QRCodeScannerPage());
                    break;
                default:
                    // Covers Blank entries and any type without a case of its own.
                    await open(typeof(BlankViewModel), null);
                    break;
            }
        }

        /// <summary>The card kind each latest-list menu entry shows.</summary>
        static readonly Dictionary<MenuItemType, string> CardTypes = new Dictionary<MenuItemType, string>
        {
            { MenuItemType.Highlights, "Highlights" },
            { MenuItemType.News, "News" },
            { MenuItemType.Events, "Event" },
            { MenuItemType.Offer, "Offer" },
        };

        /// <summary>
        /// Opens a card of a stream or search by its kind; a kind the app does not know does
        /// nothing.
        /// </summary>
        protected Task OpenCardAsync(CardViewModel card)
        {
            // A null card switches on null and falls to the default, which completes at once.
            switch (card?.ItemType)
            {
                case "Listing":
                    return NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = card.ItemId });
                case "News":
                case "Event":
                case "Offer":
                    // These kinds share one detail page and pass only the ItemId string.
                    return NavigationService.NavigateToAsync(typeof(NewsDetailsViewModel), card.ItemId);
                case "Page":
                    return NavigationService.NavigateToAsync(typeof(PageViewModel), card.ItemId);
                case "Raffle":
                    return NavigationService.NavigateToAsync(typeof(RaffleDetailsViewModel), card.ItemId);
                case "Url":
                    // For a Url card, ItemId carries the address to load.
                    return NavigationService.NavigateToAsync(typeof(WebViewViewModel), new WebViewViewModelNavigationParameter { Url = card.ItemId, Title = card.Title });
                default:
                    return Task.CompletedTask;
            }
        }
    }
}
