/*
 * Covers the listing screens in the booted app: category trees, the paged, filtered and sorted
 * listing list, activity-stream entries, the button menu, the listing screen with its device
 * actions, and errors for listings. StartAndOpen fixes the device location, boots the app and
 * opens a menu entry by its title. Other tests navigate directly through the navigation service
 * returned by Locator. Device actions such as dialing and opening a map are checked through the
 * last DeviceLog entry, and alerts through Ui.Answer.
 */
using System.Linq;
using SytaTia.Models.Std.ViewModels;
using SytaTia.Portal;
using SytaTia.XForms.Pages;
using SytaTia.XForms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SytaTia.Tests
{
    [Collection("app")]
    public class ListingTests
    {
        /// <summary>
        /// The location is set before boot, so listing distances are measured from a known point.
        /// </summary>
        static MenuViewModel StartAndOpen(string entry)
        {
            Geolocation.Current = new Location(51.3320, 6.5610);
            Ui.Boot();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            Ui.Eventually(() => menu.MenuItems.Count > 0 && Ui.Current is HomePage);
            menu.ItemSelectedCommand.Execute(menu.MenuItems.First(m => m.Title == entry));
            return menu;
        }

        [Fact]
        public void Category_entry_shows_sub_categories_and_a_leaf_opens_its_listings()
        {
            StartAndOpen("Gastronomie");
            Ui.Eventually(() => Ui.Current is CategoryPage);
            var categories = Ui.Vm<CategoryViewModel>();
            Assert.Equal(new[] { "Cafés", "Restaurants" }, categories.SelectedNodes.Select(n => n.Name));

            // Looks up the list by name and falls back to the first ListView on the page. Tapping
            // row 0 opens the first sub-category, Cafés, which leads to a list of two listings.
            Ui.Tap(Ui.Current.FindByName<ListView>("ListingList") ?? Ui.Find<ListView>(Ui.Current), 0);
            Ui.Eventually(() => Ui.Current is ListingListPage && Ui.Vm<ListingListViewModel>().Listings.Count == 2);
            Assert.Equal("Cafés", Ui.Vm<ListingListViewModel>().CategoryTitle);
        }

        [Fact]
        public void Listing_list_filters_sorts_pages_and_shows_its_pins_on_the_map()
        {
            StartAndOpen("Einkaufen");
            // The first page holds 20 listings.
            Ui.Eventually(() => Ui.Current is ListingListPage && Ui.Vm<ListingListViewModel>().Listings.Count == 20);
            var list = Ui.Vm<ListingListViewModel>();
            Assert.Equal("Hofladen Gartenweg", list.Listings[0].Name);

            var rows = Ui.Current.FindByName<ListView>("ListingList");
            // Showing row 19, the last row of the first page, loads the next page. A total of 25
            // means only 5 more came, and CanExecute being false on the last row means no further
            // page is requested.
            Ui.Show(rows, 19);
            Ui.Eventually(() => list.Listings.Count == 25);
            Assert.False(list.ItemAppearingCommand.CanExecute(list.Listings.Last()));

            // Selecting a filter value changes nothing until LoadFilterCommand runs; after that,
            // 12 listings in Musterdorf remain and the selection is kept.
            list.Filter.First(f => f.Name == "Ort").Selected = "Musterdorf";
            list.LoadFilterCommand.Execute(null);
            Ui.Eventually(() => list.Listings.Count == 12 && list.Listings.All(l => l.StreetZipCity.EndsWith("Musterdorf")));
            Assert.Equal("Musterdorf", list.Filter.First(f => f.Name == "Ort").Selected);

            // Changing the sort option reloads the list without any command, and the pairwise
            // check proves that distances ascend.
            list.SelectedSortOption = list.SortOptions.First(o => o.Value == "Entfernung");
            Ui.Eventually(() => list.Listings[0].Name == "Laden 02");
            Assert.True(list.Listings.Zip(list.Listings.Skip(1), (a, b) => a.Distance <= b.Distance).All(ok => ok));

            // Clearing restores the unfiltered first page of 20 and resets every filter's
            // selection to null.
            list.ClearFilterCommand.Execute(null);
            Ui.Eventually(() => list.Listings.Count == 20 && list.Filter.All(f => f.Selected == null));
            list.ToggleFilterCommand.Execute(null);
            Assert.True(list.ShowFilter);

            // The map gets one pin per loaded listing, and setting SelectedPin opens that listing.
            list.ShowOnMapCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is MapPage && Ui.Vm<MapViewModel>().FittedPins?.Count == 20);
            var map = Ui.Vm<MapViewModel>();
            map.SelectedPin = map.FittedPins.First(p => p.Label == "Hofladen Gartenweg");
            Ui.Eventually(() => Ui.Current is ListingPage page && ((ListingViewModel)page.BindingContext).Listing?.Name == "Hofladen Gartenweg");
        }

        [Fact]
        public void Latest_entries_show_only_their_kind_of_card()
        {
            StartAndOpen("Veranstaltungen");
            // The events entry shows activity-stream cards instead of listings, and every card has
            // type Event.
            Ui.Eventually(() => Ui.Current is ListingListPage && Ui.Vm<ListingListViewModel>().ActivityStreamItems.Count == 2);
            var list = Ui.Vm<ListingListViewModel>();
            Assert.True(list.ShowLatest);
            Assert.False(list.ShowListings);
            Assert.All(list.ActivityStreamItems, c => Assert.Equal("Event", c.ItemType));

            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            menu.ItemSelectedCommand.Execute(menu.MenuItems.First(m => m.Title == "Highlights"));
            Ui.Eventually(() => Ui.Current is ListingListPage page && ((ListingListViewModel)page.BindingContext).ActivityStreamItems.Count == 2);
            // Highlights shows the cards for l1 and l3; ordering the ids makes the check
            // independent of card order.
            Assert.Equal(new[] { "l1", "l3" }, Ui.Vm<ListingListViewModel>().ActivityStreamItems.Select(c => c.ItemId).OrderBy(i => i));
        }

        [Fact]
        public void Button_menu_opens_one_group_at_a_time_and_its_buttons_open_their_screens()
        {
            StartAndOpen("Entdecken");
            Ui.Eventually(() => Ui.Current is ButtonPage);
            var buttons = Ui.Vm<ButtonViewModel>();
            Assert.Equal(new[] { "Essen & Trinken", "Stadtleben" }, buttons.ButtonGroups.Select(g => g.Name));
            Assert.Equal(2, buttons.ButtonGroups[0].Count);

            // Opening the second group empties the first, so only one group shows its buttons at a
            // time.
            buttons.ButtonGroups[1].HeaderSelectedCommand.Execute(null);
            Assert.Empty(buttons.ButtonGroups[0]);
            Assert.Same(buttons.ButtonGroups[1], buttons.ActiveBtnGroup);
            buttons.ItemSelectedCommand.Execute(buttons.ButtonGroups[1].First(b => b.Name == "Suche"));
            Ui.Eventually(() => Ui.Current is SearchPage);
            // A button opens its screen on the detail stack, two pages deep.
            Assert.Equal(2, ((NavigationPage)Ui.Main.Detail).StackDepth);
        }

        [Fact]
        public void Listing_screen_calls_routes_shows_hours_panorama_and_map()
        {
            Ui.Boot();
            Ui.Eventually(() => Ui.Current is HomePage);
            var nav = Locator();
            nav.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = "l3" });
            Ui.Eventually(() => Ui.Current is ListingPage && Ui.Vm<ListingViewModel>().Listing != null);
            var listing = Ui.Vm<ListingViewModel>();
            // The expected label is computed from the same listing data at the current time, so
            // the check holds whenever the test runs.
            var open = PortalServer.Data.Apps[0].Listings.Single(l => l.Id == "l3").IsOpenAt(System.DateTime.Now);
            Assert.Equal(open ? "Geöffnet" : "Geschlossen", listing.OpenClosed);

            listing.PhoneCallCommand.Execute(null);
            // The dial entry holds only the digits of the phone number. The map entry routes to
            // the listing's coordinates in driving mode.
            Assert.Equal("dial 0215177777", DeviceLog.Entries.LastOrDefault());
            listing.OpenMapWithTargetCommand.Execute(null);
            Assert.Equal("map 51.3362,6.5531 Trattoria Rhein Driving", DeviceLog.Entries.LastOrDefault());

            listing.OpenOpeningHoursCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is OpeningHoursPage);
            var days = Ui.Vm<OpeningHoursViewModel>().GroupedWorkingTimes;
            // Both sides are sorted so that only the set of day names is compared, and Montag is
            // not among them. The separate check shows Dienstag comes first, with two spans
            // starting at 11 and 17.
            Assert.Equal(new[] { "Mittwoch", "Donnerstag", "Freitag", "Samstag", "Sonntag", "Dienstag" }.OrderBy(d => d), days.Select(d => d.Key).OrderBy(d => d));
            Assert.Equal("Dienstag", days[0].Key);
            Assert.Equal(new[] { 11, 17 }, days[0].Select(h => h.Start.Hours));

            nav.NavigateBackAsync();
            // After going back, the first tab of the listing page holds the details.
            var details = (ListingDetailsPage)((TabbedPage)Ui.Current).Children[0];
            var caption = Ui.FindAll<Label>(details).Single(l => l.Text == "Adresse");
            // Tapping the address caption opens the map with mode None, unlike the driving route
            // above.
            caption.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(caption);
            Ui.Eventually(() => DeviceLog.Entries.LastOrDefault() == "map 51.3362,6.5531 Trattoria Rhein None");
            var info = Ui.FindAll<SytaTia.XForms.Controls.HtmlLabel>(details).Single();
            // Tapping the HTML info label pushes a modal ListingInfoView, which is popped before
            // the map is opened.
            info.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(info);
            Ui.Eventually(() => Ui.Main.Navigation.ModalStack.LastOrDefault() is ListingInfoView);
            Assert.Contains("Mehr über Trattoria Rhein", Ui.Labels(Ui.Main.Navigation.ModalStack.Last()).Single());
            Ui.Main.Navigation.PopModalAsync();
            listing.ShowOnMapCommand.Execute(null);
            // Showing this listing on the map gives exactly one pin, named after it.
            Ui.Eventually(() => Ui.Current is MapPage && Ui.Vm<MapViewModel>().FittedPins?.Single().Label == "Trattoria Rhein");

            nav.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = "l1" });
            Ui.Eventually(() => Ui.Current is ListingPage && Ui.Vm<ListingViewModel>().Listing?.Id == "l1");
            // The panorama opens a web view at a URL built from the app name, the listing id and a
            // fixed path.
            Ui.Vm<ListingViewModel>().OpenPanoramaCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is WebViewPage);
            Assert.Equal("https://media.example/Public_Data/syrivan/Listing/l1/pano/index.html", Ui.Vm<WebViewViewModel>().Url);
        }

        [Fact]
        public void Listing_without_phone_alerts_and_an_unknown_listing_ends_on_the_error_page()
        {
            Ui.Boot();
            Ui.Eventually(() => Ui.Current is HomePage);
            var nav = Locator();
            nav.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = "l4" });
            Ui.Eventually(() => Ui.Current is ListingPage && Ui.Vm<ListingViewModel>().Listing != null);
            // Listing l4 has no phone, so the call command shows an alert instead of dialing.
            Ui.Vm<ListingViewModel>().PhoneCallCommand.Execute(null);
            Assert.Equal("Für diesen Eintrag ist keine Telefonnummer hinterlegt.", Ui.Answer());

            // An unknown id ends on the error page, and the stack is then three deep with a
            // ListingPage at index 1.
            nav.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = "nope" });
            Ui.Eventually(() => Ui.Current is ErrorPage);
            Assert.Equal("Dieser Eintrag wurde nicht gefunden.", Ui.Vm<ErrorViewModel>().ErrorMessage);
            Assert.IsType<ListingPage>(((NavigationPage)Ui.Main.Detail).Navigation.NavigationStack[1]);
            Assert.Equal(3, ((NavigationPage)Ui.Main.Detail).StackDepth);
        }

        /// <summary>
        /// Resolves the navigation service; the method shares its name with the Locator class it
        /// calls.
        /// </summary>
        static SytaTia.XForms.Services.INavigationService Locator() => SytaTia.XForms.Services.Locator.Resolve<SytaTia.XForms.Services.INavigationService>();
    }
}
