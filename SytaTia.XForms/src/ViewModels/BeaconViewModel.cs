/*
 * Offers two commands, each of which opens the listing page for one fixed listing id; PageTitle is
 * a constant.
 */
using SytaTia.Models.Std;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Services;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace SytaTia.XForms.ViewModels
{
    public class BeaconViewModel : ViewModelBase
    {
        public ICommand GoToPirobaseCommand => new Command(GoToPirobase);
        public ICommand GoToPirobikeCommand => new Command(GoToPirobike);

        public string PageTitle => "Beacon Page";

        /// <summary>
        /// Navigation starts without being awaited, so the command returns at once. The two methods
        /// differ only in the id they pass.
        /// </summary>
        public void GoToPirobase()
        {
            NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter()
            {
                ListingId = "yjd9yb"
            });
        }
        public void GoToPirobike()
        {
            NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter()
            {
                ListingId = "fykjr2"
            });
        }
    }
}
