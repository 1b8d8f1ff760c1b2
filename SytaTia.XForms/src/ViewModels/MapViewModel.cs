/*
 * Shows the pins passed in as navigation data. Selecting a pin that has an Id and an Index other
 * than "1" opens that listing's screen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SytaTia.XForms.Controls;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A map of the pins handed to it; tapping a listing pin opens the listing.
    /// </summary>
    public class MapViewModel : ViewModelBase
    {
        ObservableCollection<FittedPin> fittedPins;
        FittedPin selectedPin;

        public string PageTitle => "Karte";

        public ObservableCollection<FittedPin> FittedPins { get => fittedPins; set { fittedPins = value; RaisePropertyChanged(() => FittedPins); } }

        public FittedPin SelectedPin
        {
            get => selectedPin;
            set
            {
                selectedPin = value;
                // Pins with Index "1" or without an Id are only selected; pins built by the
                // listing list carry "0" and so navigate.
                if (value != null && value.Index != "1" && !string.IsNullOrEmpty(value.Id))
                {
                    NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = value.Id });
                }
            }
        }

        public override Task InitializeAsync(object navigationData)
        {
            // navigationData must be an IEnumerable<FittedPin>; its items are copied into a new
            // observable collection.
            FittedPins = new ObservableCollection<FittedPin>((IEnumerable<FittedPin>)navigationData);
            return Task.CompletedTask;
        }
    }
}
