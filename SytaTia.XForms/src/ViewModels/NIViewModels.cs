/*
 * Manages locally stored contacts and routes through two list view models, two edit view models
 * and a selection screen for around me. An edit screen saves or deletes through Contacts or
 * RouteRepository, then sends a MessagingCenter message (ContactsChanged or RoutesChanged) before
 * navigating back. The matching list subscribes to that message in its constructor and rebuilds
 * its collection. An edit screen opened with a null id starts empty and creates on save; with a
 * known id it loads that entry and enables delete. Routes keep their waypoints as contact ids,
 * resolved against Contacts on load.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std;
using SytaTia.XForms.Helpers.NI;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// The user's private contacts; the list follows every change saved on a contact's page.
    /// </summary>
    public class NIContactListViewModel : ViewModelBase
    {
        /// <summary>
        /// Message name shared by the sender NIContactViewModel and this subscriber; both sides
        /// must use it or the list stops updating.
        /// </summary>
        public const string ContactsChanged = "ContactsChanged";

        ObservableCollection<Listing> listings;

        public NIContactListViewModel()
        {
            // Fills the list before subscribing, so it shows the stored contacts even before any
            // change message arrives.
            Reload();
            // The subscription is tied to this instance and to sender type NIContactViewModel;
            // each message rebuilds the whole list from Contacts.ListAll.
            MessagingCenter.Subscribe<NIContactViewModel>(this, ContactsChanged, sender => Reload());
        }

        public ObservableCollection<Listing> Listings { get => listings; set { listings = value; RaisePropertyChanged(() => Listings); } }

        public ICommand OpenNewContactCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(NIContactViewModel), null));
        /// <summary>
        /// Existing contacts are opened by their Id string, which NIContactViewModel looks up in
        /// InitializeAsync.
        /// </summary>
        public ICommand OpenExistingContactCommand => new Command<Listing>(async contact => await NavigationService.NavigateToAsync(typeof(NIContactViewModel), contact.Id));

        void Reload() => Listings = new ObservableCollection<Listing>(Contacts.ListAll);
    }

    /// <summary>
    /// A private contact: its address must be found by the geocoder to be saved; an emergency
    /// contact gets a call button around me.
    /// </summary>
    public class NIContactViewModel : ViewModelBase
    {
        /// <summary>
        /// Null for a new contact and set from the stored contact when editing; it decides
        /// EnableDelete and is passed to Contacts.Add with the fields.
        /// </summary>
        string id;
        string name;
        string street;
        string zip;
        string city;
        string phone;
        bool emergencyContact;

        public string Name { get => name; set { name = value; RaisePropertyChanged(() => Name); } }
        public string Street { get => street; set { street = value; RaisePropertyChanged(() => Street); } }
        public string Zip { get => zip; set { zip = value; RaisePropertyChanged(() => Zip); } }
        public string City { get => city; set { city = value; RaisePropertyChanged(() => City); } }
        public string Phone { get => phone; set { phone = value; RaisePropertyChanged(() => Phone); } }
        public bool EmergencyContact { get => emergencyContact; set { emergencyContact = value; RaisePropertyChanged(() => EmergencyContact); } }
        public bool EnableDelete => id != null;

        public ICommand SaveCommand => new Command(async () => await SaveAsync());
        public ICommand DeleteCommand => new Command(async () =>
        {
            // The list is notified before navigating back, so it has been rebuilt when it shows
            // again.
            Contacts.Remove(id);
            MessagingCenter.Send(this, NIContactListViewModel.ContactsChanged);
            await NavigationService.NavigateBackAsync();
        });
        public ICommand CloseCommand => new Command(async () => await NavigationService.NavigateBackAsync());

        public override Task InitializeAsync(object navigationData)
        {
            // A null or unknown id, or data that is not a string, leaves all fields empty and
            // delete off, so saving creates a new contact.
            var contact = Contacts.GetById(navigationData as string);
            if (contact != null)
            {
                id = contact.Id;
                Name = contact.Name;
                Street = contact.Address?.Street;
                Zip = contact.Address?.Zip;
                City = contact.Address?.City;
                Phone = contact.GetPhoneNumber();
                // The emergency flag is stored on the contact as IsPartner.
                EmergencyContact = contact.IsPartner;
                // EnableDelete is computed from id, so its change must be raised by hand once id
                // is set.
                RaisePropertyChanged(() => EnableDelete);
            }
            return Task.CompletedTask;
        }

        async Task SaveAsync()
        {
            // A false result from Contacts.Add shows the address alert and keeps the page open
            // with the entered fields, without notifying the list.
            if (!await Contacts.Add(id, Name, Street, City, Zip, Phone, EmergencyContact))
            {
                await DialogService.ShowAlertAsync("Die Adresse wurde nicht gefunden. Bitte prüfe Straße, PLZ und Stadt.", "Fehler", "OK");
                return;
            }
            MessagingCenter.Send(this, NIContactListViewModel.ContactsChanged);
            await NavigationService.NavigateBackAsync();
        }
    }

    /// <summary>
    /// The user's routes; the list follows every change saved on a route's page.
    /// </summary>
    public class NIRouteListViewModel : ViewModelBase
    {
        /// <summary>
        /// Message name shared by NIRouteViewModel and this list's subscription.
        /// </summary>
        public const string RoutesChanged = "RoutesChanged";

        ObservableCollection<Route> routes;

        public NIRouteListViewModel()
        {
            // Routes are read once with RouteRepository.Load here; later refreshes take
            // RouteRepository.Routes without loading again.
            Routes = new ObservableCollection<Route>(RouteRepository.Load());
            MessagingCenter.Subscribe<NIRouteViewModel>(this, RoutesChanged, sender => Routes = new ObservableCollection<Route>(RouteRepository.Routes));
        }

        public ObservableCollection<Route> Routes { get => routes; set { routes = value; RaisePropertyChanged(() => Routes); } }

        public ICommand OpenRouteCommand => new Command(async () => await NavigationService.NavigateToAsync(typeof(NIRouteViewModel), null));
        /// <summary>
        /// An existing route is opened by its Id string, which NIRouteViewModel looks up.
        /// </summary>
        public ICommand OpenExistingContactCommand => new Command<Route>(async route => await NavigationService.NavigateToAsync(typeof(NIRouteViewModel), route.Id));
    }

    /// <summary>
    /// A route through the user's contacts: picking a contact appends it as the next waypoint,
    /// tapping a waypoint takes it out.
    /// </summary>
    public class NIRouteViewModel : ViewModelBase
    {
        string id;
        string name;
        Listing selectedItem;
        ObservableCollection<Listing> waypoints = new ObservableCollection<Listing>();

        public string Name { get => name; set { name = value; RaisePropertyChanged(() => Name); } }
        public ObservableCollection<Listing> Waypoints { get => waypoints; set { waypoints = value; RaisePropertyChanged(() => Waypoints); } }
        /// <summary>
        /// The contacts offered for picking are read once, when this view model is created.
        /// </summary>
        public ObservableCollection<Listing> Listings { get; } = new ObservableCollection<Listing>(Contacts.ListAll);
        public bool ShowDeleteBtn => id != null;

        public Listing SelectedItem
        {
            get => selectedItem;
            set
            {
                // Each pick appends the contact as the last waypoint, so one contact can be added
                // several times. The selection is then reset to null and raised, so the picker
                // clears and the same contact can be picked again.
                if (value != null)
                {
                    Waypoints.Add(value);
                }
                selectedItem = null;
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        /// <summary>
        /// Collection removal takes out the first equal entry, so with duplicates one tap removes
        /// one occurrence.
        /// </summary>
        public ICommand WaypointTappedCommand => new Command<Listing>(waypoint => Waypoints.Remove(waypoint));
        public ICommand SaveCommand => new Command(async () =>
        {
            // A null id creates a new route; otherwise the loaded route is updated. Both get a
            // copy of the waypoints as a list.
            if (id == null)
            {
                RouteRepository.Create(Name, Waypoints.ToList());
            }
            else
            {
                RouteRepository.Update(id, Name, Waypoints.ToList());
            }
            await ChangedAsync();
        });
        public ICommand DeleteByIdCommand => new Command(async () =>
        {
            // Deletes the loaded route by its id, then notifies the list and goes back, just as
            // saving does.
            RouteRepository.Remove(id);
            await ChangedAsync();
        });
        public ICommand CloseCommand => new Command(async () => await NavigationService.NavigateBackAsync());

        public override Task InitializeAsync(object navigationData)
        {
            var route = RouteRepository.GetById(navigationData as string);
            if (route != null)
            {
                id = route.Id;
                Name = route.Name;
                // Waypoint ids are resolved to current contacts and ids whose contact no longer
                // exists are dropped; a later save stores only the remaining ones.
                Waypoints = new ObservableCollection<Listing>(route.Waypoints.Select(Contacts.GetById).Where(c => c != null));
                RaisePropertyChanged(() => ShowDeleteBtn);
            }
            return Task.CompletedTask;
        }

        async Task ChangedAsync()
        {
            // The list is notified before navigating back, so it shows the saved state on return.
            MessagingCenter.Send(this, NIRouteListViewModel.RoutesChanged);
            await NavigationService.NavigateBackAsync();
        }
    }

    /// <summary>A route or contact to choose as the destination around me.</summary>
    public class RouteSelectionItem
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// A list of selection items under one heading, one per section of the grouped selection list.
    /// </summary>
    public class RouteSelectionGroup : List<RouteSelectionItem>
    {
        public RouteSelectionGroup(string heading, IEnumerable<RouteSelectionItem> items) : base(items) => Heading = heading;

        public string Heading { get; }
    }

    /// <summary>
    /// Routes and contacts to show on the map around me; the choice goes back there.
    /// </summary>
    public class NIRouteSelectionViewModel : ViewModelBase
    {
        /// <summary>
        /// Set in InitializeAsync; the auto-property raises nothing itself, hence the explicit
        /// RaisePropertyChanged there.
        /// </summary>
        public List<RouteSelectionGroup> RouteAndContactsList { get; private set; }

        /// <summary>
        /// The choice is sent to AroundMeViewModel as its Id and a Type of "route" or "contact".
        /// </summary>
        public ICommand SelectRouteCommand => new Command<RouteSelectionItem>(async item =>
            await NavigationService.NavigateToAsync(typeof(AroundMeViewModel), new NIRouteSelectionNavigationData { Id = item.Id, Type = item.Type }));

        public override Task InitializeAsync(object navigationData)
        {
            // navigationData must be a List<Route>; routes come from the caller, contacts from
            // Contacts.ListAll. Routes form the first group, contacts the second.
            RouteAndContactsList = new List<RouteSelectionGroup>
            {
                new RouteSelectionGroup("Routen", ((List<Route>)navigationData).Select(r => new RouteSelectionItem { Id = r.Id, Type = "route", DisplayName = r.Name })),
                new RouteSelectionGroup("Kontakte", Contacts.ListAll.Select(c => new RouteSelectionItem { Id = c.Id, Type = "contact", DisplayName = c.Name })),
            };
            RaisePropertyChanged(() => RouteAndContactsList);
            return Task.CompletedTask;
        }
    }
}
