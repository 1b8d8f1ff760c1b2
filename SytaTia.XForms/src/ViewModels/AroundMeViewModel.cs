/*
 * Backs a map screen that shows partner contacts and nearby places as pins, and offers quick-dial
 * buttons for up to three partner contacts. InitializeAsync reads the navigation data, which gives
 * either the page title or a chosen route. It then builds one pin list from contacts that have
 * coordinates plus the results of ApiClient.AroundMe, and publishes it through FittedPins.
 * Selecting a pin whose Index is not "1" opens that listing, while contact pins carry "1" and stay
 * on the map. OpenContactsAsync drives the dial buttons by toggling DisplayCallButtons and filling
 * the three name and number slots that the ShowContact properties read.
 */
using SytaTia.XForms.Helpers;
using SytaTia.Models.Std;
using SytaTia.XForms.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Collections.ObjectModel;
using Xamarin.Forms.Maps;
using SytaTia.XForms.Controls;
using System.Threading.Tasks;
using SytaTia.XForms.Helpers.NI;
using Plugin.Iconize;

namespace SytaTia.XForms.ViewModels
{
	internal class AroundMeViewModel : ViewModelBase
	{
		private List<DataTableListingItem> data;
		private bool hasContacts;
		private bool displayCallButtons;

		private string nameContact1;
		private string nameContact2;
		private string nameContact3;
		private string numberContact1;
		private string numberContact2;
		private string numberContact3;
		private ObservableCollection<FittedPin> fittedPins;

		/// <summary>
		/// Holds the (Id, Type) pair taken from NIRouteSelectionNavigationData in InitializeAsync,
		/// and raises change notification when set.
		/// </summary>
		public Tuple<string, string> RouteId
		{
			get => routeId;
			set
			{
				routeId = value;
				RaisePropertyChanged(() => RouteId);
			}
		}

		/// <summary>
		/// Each getter builds a new Command, so every read returns a distinct instance, and none of
		/// them has a CanExecute check.
		/// </summary>
		public ICommand OpenContactsCommand => new Command(OpenContactsAsync);
		public ICommand CallContactCommand => new Command(PlacePhoneCall);
		public ICommand OpenContactListCommand => new Command(OpenContactList);
		public ICommand OpenRouteListCommand => new Command(OpenRouteList);
		public ICommand OpenRouteSelectionCommand => new Command(OpenRouteSelection);
		/// <summary>
		/// Raises no PropertyChanged. InitializeAsync sets it true once at least one contact pin is
		/// created.
		/// </summary>
		public bool HasContacts { get => hasContacts; set => hasContacts = value; }
		public bool DisplayCallButtons
		{
			get => displayCallButtons;
			set
			{
				displayCallButtons = value;
				RaisePropertyChanged(() => DisplayCallButtons);
			}
		}
		private void OpenContactList(object obj)
		{
			NavigationService.NavigateToAsync(typeof(NIContactListViewModel));
		}

		private void OpenRouteList(object obj) => NavigationService.NavigateToAsync(typeof(NIRouteListViewModel));

		/// <summary>
		/// With no saved routes there is nothing to choose from, so the route list opens instead.
		/// Otherwise the loaded list is passed to the selection page as navigation data.
		/// </summary>
		private void OpenRouteSelection(object obj)
		{
			var list = RouteRepository.Load();

			if (list is null || list.Count < 1)
			{
				NavigationService.NavigateToAsync(typeof(NIRouteListViewModel));
				return;
			}

			NavigationService.NavigateToAsync(typeof(NIRouteSelectionViewModel), list);
		}

		/// <summary>
		/// Command entry point: the bound parameter is turned into text, with null staying null,
		/// and handed to the string overload, which reports a missing number through its
		/// ArgumentNullException path.
		/// </summary>
		private void PlacePhoneCall(object obj)
		{
			var number = obj?.ToString();
			PlacePhoneCall(number);
		}
		public string NameContact1 { get => nameContact1; set { nameContact1 = value; RaisePropertyChanged(() => NameContact1); } }
		public string NameContact2 { get => nameContact2; set { nameContact2 = value; RaisePropertyChanged(() => NameContact2); } }
		public string NameContact3 { get => nameContact3; set { nameContact3 = value; RaisePropertyChanged(() => NameContact3); } }
		public string NumberContact1 { get => numberContact1; set { numberContact1 = value; RaisePropertyChanged(() => NumberContact1); } }
		public string NumberContact2 { get => numberContact2; set { numberContact2 = value; RaisePropertyChanged(() => NumberContact2); } }
		public string NumberContact3 { get => numberContact3; set { numberContact3 = value; RaisePropertyChanged(() => NumberContact3); } }
		/// <summary>
		/// A slot shows when it has a name or a number and the call buttons are on. These values
		/// are computed, so their change events must be raised by hand after their inputs change.
		/// </summary>
		public bool ShowContact1 => !(string.IsNullOrEmpty(NameContact1) && string.IsNullOrEmpty(NumberContact1)) && DisplayCallButtons;
		public bool ShowContact2 => !(string.IsNullOrEmpty(NameContact2) && string.IsNullOrEmpty(NumberContact2)) && DisplayCallButtons;
		public bool ShowContact3 => !(string.IsNullOrEmpty(NameContact3) && string.IsNullOrEmpty(NumberContact3)) && DisplayCallButtons;
		/// <summary>
		/// With partners present, each press flips the buttons. Turning them on refills the slots;
		/// turning them off only hides them, so slot values stay until the next show overwrites
		/// them.
		/// </summary>
		private async void OpenContactsAsync(object obj)
		{
			// Only partner contacts count, sorted by name in descending order; for example, names
			// A, B and C come out as C, B, A.
			var contacts = Helpers.NI.Contacts.ListAll.Where(i => i.IsPartner).OrderByDescending(i => i.Name).ToList();

			if (contacts.Count > 0)
			{
				if (!DisplayCallButtons)
				{
					DisplayCallButtons = true;
					// Slots are filled from the back: with the order C, B, A, slot 3 gets C, slot
					// 2 gets B and slot 1 gets A.
					if (contacts.Count >= 1)
					{
						NameContact3 = contacts.ElementAt(0).Name;
						NumberContact3 = contacts.ElementAt(0).GetPhoneNumber();
						RaisePropertyChanged(() => ShowContact3);
					}
					if (contacts.Count >= 2)
					{
						NameContact2 = contacts.ElementAt(1).Name;
						NumberContact2 = contacts.ElementAt(1).GetPhoneNumber();
						RaisePropertyChanged(() => ShowContact2);
					}
					// Slot 1 takes the third partner; with four or more the rest get no button.
					if (contacts.Count >= 3)
					{
						NameContact1 = contacts.ElementAt(2).Name;
						NumberContact1 = contacts.ElementAt(2).GetPhoneNumber();
						RaisePropertyChanged(() => ShowContact1);
					}
				}
				else
				{
					// Hiding only flips the flag, but all three ShowContact values depend on it,
					// so each one is announced again.
					DisplayCallButtons = false;
					RaisePropertyChanged(() => ShowContact1);
					RaisePropertyChanged(() => ShowContact2);
					RaisePropertyChanged(() => ShowContact3);
				}
			}
			else
			{
				// No partner contacts exist, so the user may jump to the contact list to create
				// some. Declining turns the flag on without filling slots or announcing the
				// ShowContact values.
				var answer = await DialogService.ShowConfirmAsync("Möchtest du welche anlegen?", "Keine Kontakte!", "Ja", "Nein");
				if (answer)
				{
					await NavigationService.NavigateToAsync<NIContactListViewModel>();
				}
				else
				{
					DisplayCallButtons = true;
				}

			}
		}

		/// <summary>
		/// PhoneDialer.Open throws ArgumentNullException for a missing number and
		/// FeatureNotSupportedException where dialing is unavailable. Each maps to its own alert,
		/// and any other error gets a generic one. The alerts are started without being awaited.
		/// </summary>
		public void PlacePhoneCall(string number)
		{
			try
			{
				PhoneDialer.Open(number);
			}
			catch (ArgumentNullException)
			{
				DialogService.ShowAlertAsync("Füge diesem Kontakt eine Telefonnummer hinzu.", "Fehler", "OK");
			}
			catch (FeatureNotSupportedException)
			{
				DialogService.ShowAlertAsync("Dieses Gerät wird nicht unterstützt", "Fehler", "OK");
			}
			catch (Exception)
			{
				DialogService.ShowAlertAsync("Es ist ein unbekannter Fehler aufgetreten.", "Fehler", "OK");
			}
		}

		public List<DataTableListingItem> Data { get => data; set => data = value; }
		/// <summary>
		/// Contact pins carry Index "1" and only store the selection. Any other pin, such as a
		/// nearby place with "0", triggers navigation to its listing. The setter raises no change
		/// notification.
		/// </summary>
		public FittedPin SelectedPin
		{
			get => selectedPin;
			set
			{
				selectedPin = value;
				if (selectedPin != null &&
					selectedPin.Index != "1")
				{
					NavToSelectedPin();
				}
			}
		}
		public string PageTitle
		{
			get => pageTitle;
			set
			{
				pageTitle = value;
				RaisePropertyChanged(() => PageTitle);
			}
		}

		[PreserveAttribute]
		public AroundMeViewModel()
		{
			this.HasContacts = false;
			this.DisplayCallButtons = false;
		}

		/// <summary>
		/// A Menu argument supplies the title. Route-selection data first drops the previous page
		/// from the back stack and then records the route. The pins are built whatever the argument
		/// is.
		/// </summary>
		public async override Task InitializeAsync(object navigationData)
		{
			if (navigationData is SytaTia.Models.Std.ViewModels.Menu menu)
			{
				PageTitle = menu.Title;
			}
			if (navigationData is NIRouteSelectionNavigationData additional)
			{
				await NavigationService.RemoveLastFromBackStackAsync();

				RouteId = new Tuple<string, string>(additional.Id, additional.Type);
			}

			var pins = new ObservableCollection<FittedPin>();
			// Contacts with no address, or with a latitude or longitude of exactly zero, are
			// skipped, so a place on the equator or the prime meridian gets no pin either.
			foreach (var l in Helpers.NI.Contacts.ListAll.Where(item => item.Address != null && item.Address.Latitude != 0 && item.Address.Longitude != 0).ToList())
			{
				pins.Add(new FittedPin
				{
					Address = l.Address.ToString(),
					Label = l.Name,
					Type = PinType.Place,
					Position = new Position(l.Address.Latitude, l.Address.Longitude),
					Index = "1",
					Id = l.Id
				});
				HasContacts = true;

			}
			// Nearby places join the contact pins when the query returns data; on null the contact
			// pins are shown alone.
			var nearby = await ApiClient.AroundMe(10);
			if (nearby != null)
			{
				foreach (var place in nearby)
				{
					pins.Add(new FittedPin
					{
						Address = place.Street + " " + place.Zip + " " + place.City,
						Label = place.Name,
						Type = PinType.Place,
						Position = new Position(place.Lat, place.Lng),
						Index = "0",
						Id = place.Id
					});
				}
			}
			// Published once after both loops, so bindings see a single replacement rather than
			// one change per pin.
			FittedPins = pins;
		}




		/// <summary>
		/// The listing id is copied and SelectedPin is cleared before navigation is awaited, so
		/// picking the same pin again still counts as a new selection. Setting null passes through
		/// the setter but stops at its null check. A pin with an empty Id does nothing.
		/// </summary>
		private async void NavToSelectedPin()
		{
			if(selectedPin != null && !String.IsNullOrEmpty(selectedPin.Id))
			{
				var parameter = new ListingViewModelNavigationParameter()
				{
					ListingId = selectedPin.Id
				};
				SelectedPin = null;
				
				await NavigationService.NavigateToAsync(typeof(ListingViewModel), parameter);
			}
		}

		public ObservableCollection<FittedPin> FittedPins
		{
			get => fittedPins;
			set
			{
				fittedPins = value;
				this.RaisePropertyChanged(() => FittedPins);
			}
		}
		private Tuple<string, string> routeId;
		private FittedPin selectedPin;
		private string pageTitle;
	}
}
