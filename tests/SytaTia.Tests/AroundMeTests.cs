/*
 * Drives the around-me area as a user would, through the navigation service, the view models and
 * the page controls. Start sets a fixed device position and deletes every stored contact and
 * route. AddContact saves a contact through its page. The tests check address validation against
 * the geocoding stub, route waypoint order, the map pins with and without a position, the partner
 * call buttons and the beacon shortcuts. Navigation and loads finish asynchronously, so every step
 * waits with Ui.Eventually. The stored files and app statics carry over between tests, so each
 * test begins with Start or Boot.
 */
using System;
using System.IO;
using System.Linq;
using SytaTia.Models.Std;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Pages;
using SytaTia.XForms.Services;
using SytaTia.XForms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SytaTia.Tests
{
    /// <summary>Around me, the private contacts, routes and route selection, and the beacon shortcuts.</summary>
    [Collection("app")]
    public class AroundMeTests
    {
        /// <summary>
        /// Resolved from the Locator on each use, so it is always the navigation service of the app
        /// booted last.
        /// </summary>
        static INavigationService Nav => Locator.Resolve<INavigationService>();

        /// <summary>
        /// Notes the detail stack depth, navigates and waits until the depth has grown by one. The
        /// caller then finds the pushed page on screen, even though the task from NavigateToAsync
        /// is not awaited.
        /// </summary>
        static void Open(Type viewModel, object parameter = null)
        {
            var depth = ((NavigationPage)Ui.Main.Detail).StackDepth;
            Nav.NavigateToAsync(viewModel, parameter);
            Ui.Eventually(() => ((NavigationPage)Ui.Main.Detail).StackDepth == depth + 1);
        }

        /// <summary>Saves a contact through its page, as the user does.</summary>
        static Listing AddContact(string name, string street, string zip, string city, string phone, bool partner)
        {
            Open(typeof(NIContactViewModel));
            var contact = Ui.Vm<NIContactViewModel>();
            (contact.Name, contact.Street, contact.Zip, contact.City, contact.Phone, contact.EmergencyContact) = (name, street, zip, city, phone, partner);
            var page = Ui.Current;
            // Saving leaves the contact page. Waiting for another page makes sure the save is done
            // before the list is read.
            contact.SaveCommand.Execute(null);
            Ui.Eventually(() => Ui.Current != page);
            // Single throws when the name is missing or appears twice, so each test gives its
            // contacts distinct names.
            return ContactList().Listings.Single(c => c.Name == name);
        }

        static NIContactListViewModel ContactList()
        {
            // Reuses the contact list when it is already on screen; otherwise pushes it. Either
            // way the caller gets its view model.
            if (!(Ui.Current is NIContactListPage))
            {
                Open(typeof(NIContactListViewModel));
            }
            return Ui.Vm<NIContactListViewModel>();
        }

        /// <summary>Starts with no contacts and no routes.</summary>
        static void Start()
        {
            // The position is set before Boot, so the loads during the start see a device fix.
            Geolocation.Current = new Location(51.3320, 6.5610);
            Ui.Boot();
            // ToList takes a snapshot first, since each delete may change Listings during the
            // loop. Each contact is opened by its id and deleted from its own page.
            foreach (var contact in ContactList().Listings.ToList())
            {
                Open(typeof(NIContactViewModel), contact.Id);
                var page = Ui.Current;
                Ui.Vm<NIContactViewModel>().DeleteCommand.Execute(null);
                Ui.Eventually(() => Ui.Current != page);
            }
            Open(typeof(NIRouteListViewModel));
            foreach (var route in Ui.Vm<NIRouteListViewModel>().Routes.ToList())
            {
                Open(typeof(NIRouteViewModel), route.Id);
                var page = Ui.Current;
                // Routes are cleared the same way, by opening each by id and deleting it. The
                // assert below confirms that none are left.
                Ui.Vm<NIRouteViewModel>().DeleteByIdCommand.Execute(null);
                Ui.Eventually(() => Ui.Current != page);
            }
            Assert.Empty(Ui.Vm<NIRouteListViewModel>().Routes);
        }

        [Fact]
        public void Contacts_are_added_edited_and_deleted_and_an_unknown_address_is_not_saved()
        {
            Start();
            var list = ContactList();
            Assert.Empty(list.Listings);
            list.OpenNewContactCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIContactPage);
            var contact = Ui.Vm<NIContactViewModel>();
            // A new contact has nothing to delete, so delete is off.
            Assert.False(contact.EnableDelete);
            (contact.Name, contact.Street, contact.Zip, contact.City) = ("Oma", "Nirgendwo 1", "99999", "Nirgendwo");
            contact.SaveCommand.Execute(null);
            // The address matches no place in the geocoding data. The app answers with this dialog
            // and keeps the contact page open.
            Assert.Equal("Die Adresse wurde nicht gefunden. Bitte prüfe Straße, PLZ und Stadt.", Ui.Answer());
            Assert.IsType<NIContactPage>(Ui.Current);

            (contact.Street, contact.Zip, contact.City, contact.Phone) = ("Gartenweg 7", "12346", "Musterdorf", "0215 1234");
            // This address matches a place, so the save goes through and the list shows the new
            // contact.
            contact.SaveCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIContactListPage && list.Listings.Count == 1);
            var saved = list.Listings[0];
            // The stored address prints street, zip and city joined by spaces, and carries the
            // latitude the geocoder returned.
            Assert.Equal(("Gartenweg 7 12346 Musterdorf", 51.3452), (saved.Address.ToString(), saved.Address.Latitude));
            // Contacts are written to local_contacts under HOME/Documents. PortalFixture points
            // HOME at a fresh temporary folder.
            Assert.Contains("\"Oma\"", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents", "local_contacts")));

            list.OpenExistingContactCommand.Execute(saved);
            Ui.Eventually(() => Ui.Current is NIContactPage && Ui.Vm<NIContactViewModel>().Name == "Oma");
            var edit = Ui.Vm<NIContactViewModel>();
            Assert.True(edit.EnableDelete);
            // An edit to an unknown street is refused with the dialog, and the stored contact
            // keeps its old street.
            edit.Street = "Unbekannt 5";
            edit.SaveCommand.Execute(null);
            Ui.Answer();
            Assert.Equal("Gartenweg 7", list.Listings.Single().Address.Street);

            (edit.Name, edit.Street) = ("Omi", "Gartenweg 7");
            edit.SaveCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIContactListPage && list.Listings.Single().Name == "Omi");
            // Renaming keeps the same Id, so saving an existing contact replaces it instead of
            // adding a second one.
            Assert.Equal(saved.Id, list.Listings.Single().Id);

            list.OpenExistingContactCommand.Execute(list.Listings[0]);
            Ui.Eventually(() => Ui.Current is NIContactPage && Ui.Vm<NIContactViewModel>().EnableDelete);
            Ui.Vm<NIContactViewModel>().DeleteCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIContactListPage && list.Listings.Count == 0);
        }

        [Fact]
        public void Routes_keep_their_waypoint_order_and_duplicates_and_are_edited_and_deleted()
        {
            Start();
            var a = AddContact("Anna", "Marktplatz 1", "12345", "Musterstadt", "1", false);
            var b = AddContact("Bert", "Rheinstraße 5", "12345", "Musterstadt", "2", false);

            Open(typeof(NIRouteListViewModel));
            var routes = Ui.Vm<NIRouteListViewModel>();
            routes.OpenRouteCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIRoutePage);
            var route = Ui.Vm<NIRouteViewModel>();
            // A route that has not been saved yet shows no delete button.
            Assert.False(route.ShowDeleteBtn);
            route.Name = "Runde";
            // Each pick appends a waypoint, giving Bert, Anna, Bert with the duplicate kept.
            // SelectedItem is reset to null after every pick, so picking the same contact again
            // still counts.
            foreach (var stop in new[] { b, a, b })
            {
                route.SelectedItem = route.Listings.Single(l => l.Id == stop.Id);
            }
            Assert.Null(route.SelectedItem);
            // Tapping the waypoint at index 1, Anna, removes it and leaves Bert, Bert. Picking
            // Anna next gives Bert, Bert, Anna, and the reopened route keeps that order.
            route.WaypointTappedCommand.Execute(route.Waypoints[1]);
            Assert.Equal(new[] { "Bert", "Bert" }, route.Waypoints.Select(w => w.Name));
            route.SelectedItem = route.Listings.Single(l => l.Id == a.Id);
            route.SaveCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIRouteListPage && routes.Routes.Count == 1);

            // Opens the saved route for editing; the reopened route now has a delete button.
            routes.OpenExistingContactCommand.Execute(routes.Routes[0]);
            Ui.Eventually(() => Ui.Current is NIRoutePage && Ui.Vm<NIRouteViewModel>().Waypoints.Count == 3);
            var edit = Ui.Vm<NIRouteViewModel>();
            Assert.Equal(new[] { "Bert", "Bert", "Anna" }, edit.Waypoints.Select(w => w.Name));
            Assert.True(edit.ShowDeleteBtn);
            edit.Name = "Abendrunde";
            edit.SaveCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIRouteListPage && routes.Routes.Single().Name == "Abendrunde");

            routes.OpenExistingContactCommand.Execute(routes.Routes[0]);
            Ui.Eventually(() => Ui.Current is NIRoutePage && Ui.Vm<NIRouteViewModel>().ShowDeleteBtn);
            Ui.Vm<NIRouteViewModel>().DeleteByIdCommand.Execute(null);
            Ui.Eventually(() => Ui.Current is NIRouteListPage && routes.Routes.Count == 0);
        }

        [Fact]
        public void Around_me_shows_nearby_listings_and_contacts_and_a_chosen_route_on_the_map()
        {
            Start();
            var a = AddContact("Anna", "Marktplatz 1", "12345", "Musterstadt", "0301", true);
            var b = AddContact("Bert", "Rheinstraße 5", "12345", "Musterstadt", "0302", false);
            // Cem lives in another city. The pins still include Cem, so contacts are shown
            // regardless of where they are.
            AddContact("Cem", "Am Hafen 3", "20457", "Hamburg", "0303", false);
            Open(typeof(NIRouteViewModel));
            var route = Ui.Vm<NIRouteViewModel>();
            route.Name = "Runde";
            // The route visits Bert first and then Anna. The route view on the map later lists its
            // pins in that order.
            route.SelectedItem = route.Listings.Single(l => l.Id == b.Id);
            route.SelectedItem = route.Listings.Single(l => l.Id == a.Id);
            route.SaveCommand.Execute(null);

            // Without a position there are no nearby places, and the contacts are still shown.
            Geolocation.Current = null;
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            menu.ItemSelectedCommand.Execute(menu.MenuItems.Single(m => m.Title == "Um mich herum"));
            // With no position the map holds exactly three pins, one for each contact.
            Ui.Eventually(() => Ui.Current is AroundMePage page && Ui.Find<FittedMap>(page).FittedPins?.Count() == 3);
            var alone = Ui.Current;
            Geolocation.Current = new Location(51.3320, 6.5610);
            menu.ItemSelectedCommand.Execute(menu.MenuItems.Single(m => m.Title == "Um mich herum"));
            Ui.Eventually(() => Ui.Current is AroundMePage page && page != alone && ((ViewModelBase)page.BindingContext).IsBusy == false && Ui.Find<FittedMap>(page).FittedPins != null);
            var map = Ui.Find<FittedMap>(Ui.Current);
            Assert.Equal("Um mich herum", Ui.Current.Title);
            // Pins with Index "1" are the contacts and pins with Index "0" are listings. Café am
            // Markt is among the listings, while Hotel Hafenblick is left out.
            Assert.Equal(new[] { "Anna", "Bert", "Cem" }, map.FittedPins.Where(p => p.Index == "1").Select(p => p.Label).OrderBy(n => n));
            Assert.Contains(map.FittedPins, p => p.Index == "0" && p.Label == "Café am Markt");
            Assert.DoesNotContain(map.FittedPins, p => p.Label == "Hotel Hafenblick");

            ((AroundMePage)Ui.Current).FindByName<Plugin.Iconize.IconButton>("BtnShowRoute").SendClicked();
            Ui.Eventually(() => Ui.Current is NIRouteSelectionPage);
            var selection = Ui.Vm<NIRouteSelectionViewModel>();
            // The selection page groups the routes first and the contacts second. Picking the only
            // route returns to the map with just its two waypoints.
            Assert.Equal(new[] { "Routen", "Kontakte" }, selection.RouteAndContactsList.Select(g => g.Heading));
            selection.SelectRouteCommand.Execute(selection.RouteAndContactsList[0].Single());
            Ui.Eventually(() => Ui.Current is AroundMePage page && Ui.Find<FittedMap>(page).FittedPins?.Count() == 2);
            Assert.Equal(new[] { "Bert", "Anna" }, Ui.Find<FittedMap>(Ui.Current).FittedPins.Select(p => p.Label));
            // Choosing a route removes the selection page from the navigation stack instead of
            // leaving it under the map.
            Assert.DoesNotContain(((NavigationPage)Ui.Main.Detail).Navigation.NavigationStack, p => p is NIRouteSelectionPage);

            // The map is looked up again on the current page. Selecting a pin keeps the around-me
            // page on screen.
            map = Ui.Find<FittedMap>(Ui.Current);
            map.SelectedPin = map.FittedPins.First();
            Assert.IsType<AroundMePage>(Ui.Current);
        }

        [Fact]
        public void Call_buttons_toggle_and_dial_partners_and_without_partners_offer_the_contact_list()
        {
            Start();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            menu.ItemSelectedCommand.Execute(menu.MenuItems.Single(m => m.Title == "Um mich herum"));
            Ui.Eventually(() => Ui.Current is AroundMePage);
            var around = (AroundMePage)Ui.Current;
            var call = around.FindByName<Plugin.Iconize.IconButton>("BtnCall");
            // With no partners, the call button offers to create contacts. Answering yes opens the
            // contact list.
            call.SendClicked();
            Assert.Equal("Möchtest du welche anlegen?", Ui.Answer());
            Ui.Eventually(() => Ui.Current is NIContactListPage);
            var anna = AddContact("Anna", "Marktplatz 1", "12345", "Musterstadt", "0301", true);
            // Bert is a partner without a phone number, to exercise the missing-number dialog.
            AddContact("Bert", "Rheinstraße 5", "12345", "Musterstadt", "", true);
            AddContact("Cem", "Rheinstraße 5", "12345", "Musterstadt", "0303", true);
            AddContact("Dora", "Marktplatz 1", "12345", "Musterstadt", "0304", true);

            // Going back returns to the same around-me page. The call button held earlier still
            // belongs to it.
            Nav.NavigateBackAsync();
            Ui.Eventually(() => Ui.Current == around);
            call.SendClicked();
            // Looks the layout up by name and falls back to the first AbsoluteLayout in the page
            // tree.
            var buttons = around.FindByName<AbsoluteLayout>("AbsoluteLayout") ?? Ui.Find<AbsoluteLayout>(around);
            // Four partners: the three last by name get a button each, beside the emergency call.
            Ui.Eventually(() => buttons.Children.OfType<Button>().Count(x => x.IsVisible && !(x is Plugin.Iconize.IconButton)) == 4);
            var bert = buttons.Children.OfType<Button>().Single(x => x.Text == "Bert");
            bert.SendClicked();
            Assert.Equal("Füge diesem Kontakt eine Telefonnummer hinzu.", Ui.Answer());
            // With the command parameter cleared, Bert's button gives the same dialog. A missing
            // parameter is treated like a missing number.
            bert.CommandParameter = null;
            bert.SendClicked();
            Assert.Equal("Füge diesem Kontakt eine Telefonnummer hinzu.", Ui.Answer());
            buttons.Children.OfType<Button>().Single(x => x.Text == "Cem").SendClicked();
            // Cem has a number, so the dial shows up as the last entry the phone dialer stub
            // recorded.
            Assert.Equal("dial 0303", DeviceLog.Entries.LastOrDefault());
            // Pressing call a second time hides every partner button again.
            call.SendClicked();
            Assert.DoesNotContain(buttons.Children.OfType<Button>(), x => x.IsVisible && !(x is Plugin.Iconize.IconButton));
        }

        [Fact]
        public void Beacon_shortcuts_open_their_listings()
        {
            // Boot alone is enough here; the beacon page needs no contacts, routes or position.
            Ui.Boot();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            menu.ItemSelectedCommand.Execute(menu.MenuItems.Single(m => m.Title == "Beacons"));
            Ui.Eventually(() => Ui.Current is BeaconPage);
            Assert.Equal("Beacon Page", Ui.Current.Title);
            // Each shortcut button opens the listing of the same name. Going back returns to the
            // beacon page before the next button is pressed.
            foreach (var (button, listing) in new[] { ("Pirobase", "Pirobase"), ("Pirobike", "Pirobike") })
            {
                Ui.Find<StackLayout>(Ui.Current).Children.OfType<Button>().Single(b => b.Text == button).SendClicked();
                Ui.Eventually(() => Ui.Current is ListingPage page && ((ListingViewModel)page.BindingContext).Listing?.Name == listing);
                Nav.NavigateBackAsync();
                Ui.Eventually(() => Ui.Current is BeaconPage);
            }
        }
    }
}
