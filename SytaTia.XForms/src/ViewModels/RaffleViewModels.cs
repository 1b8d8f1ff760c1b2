/*
 * Covers taking part in a raffle. The details view model loads a raffle by id and draws a ticket,
 * then hands the raffle id and the ticket to the ticket view model through
 * RaffleDrawTicketViewModelNavigationParameter. The ticket view model derives its button states
 * from the ticket's Prize and Voided flags. For an unredeemed prize it voids the ticket on the
 * server after a confirm. A blank ticket offers the Facebook hyperlink from the app settings.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.Raffle;
using SytaTia.Models.Std.Types;
using SytaTia.XForms.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>A drawn ticket and the raffle it came from.</summary>
    public class RaffleDrawTicketViewModelNavigationParameter
    {
        public string RaffleId { get; set; }
        public TicketViewModel Ticket { get; set; }
    }

    /// <summary>
    /// A raffle: what it is and its rules; taking part draws a ticket.
    /// </summary>
    public class RaffleDetailsViewModel : ViewModelBase
    {
        Raffle raffle;

        public Raffle Raffle { get => raffle; set { raffle = value; RaisePropertyChanged(() => Raffle); } }

        public ICommand GetRaffleTicketCommand => new Command(async () => await DrawAsync());

        public override async Task InitializeAsync(object navigationData)
        {
            Raffle = await ApiClient.GetRaffle((string)navigationData) ?? throw new LoadException("Dieses Gewinnspiel wurde nicht gefunden.");
        }

        async Task DrawAsync()
        {
            // A null ticket means none could be drawn; the alert uses the raffle name as its title
            // and no navigation happens.
            var ticket = await ApiClient.DrawTicket(Raffle.Id);
            if (ticket == null)
            {
                await DialogService.ShowAlertAsync("Leider sind keine Lose mehr zu haben.", Raffle.Name, "OK");
                return;
            }
            await NavigationService.NavigateToAsync(typeof(RaffleDrawTicketViewModel), new RaffleDrawTicketViewModelNavigationParameter { RaffleId = Raffle.Id, Ticket = ticket });
        }
    }

    /// <summary>
    /// A drawn ticket: a prize is redeemed once at the till (after a confirm), a blank points to
    /// the app's Facebook page.
    /// </summary>
    public class RaffleDrawTicketViewModel : ViewModelBase
    {
        string raffleId;
        TicketViewModel ticket;

        public TicketViewModel Ticket
        {
            get => ticket;
            set
            {
                ticket = value;
                RaisePropertyChanged(() => Ticket);
                // The three flags are derived from Ticket, so every Ticket assignment must raise
                // them as well.
                RaisePropertyChanged(() => ShowVoidButton);
                RaisePropertyChanged(() => AlreadyRedeemed);
                RaisePropertyChanged(() => NoPrize);
            }
        }

        /// <summary>
        /// Comparing with true or false makes all three flags false for a null Ticket. An unvoided
        /// prize shows the void button, a voided prize shows already redeemed, and a blank shows no
        /// prize.
        /// </summary>
        public bool ShowVoidButton => Ticket?.Prize == true && !Ticket.Voided;
        public bool AlreadyRedeemed => Ticket?.Prize == true && Ticket.Voided;
        public bool NoPrize => Ticket?.Prize == false;

        public ICommand VoidTicketCommand => new Command(async () => await VoidAsync());
        public ICommand OpenFacebookCommand => new Command(async () =>
        {
            // Settings are fetched on each tap; with no settings, no hyperlinks or no Facebook
            // entry, nothing opens.
            var facebook = (await ApiClient.GetNativeAppSettings())?.Hyperlinks?.FirstOrDefault(h => h.Type == HyperlinkType.Facebook);
            if (facebook != null)
            {
                await Launcher.OpenAsync(facebook.Href);
            }
        });

        public override Task InitializeAsync(object navigationData)
        {
            var drawn = (RaffleDrawTicketViewModelNavigationParameter)navigationData;
            raffleId = drawn.RaffleId;
            Ticket = drawn.Ticket;
            return Task.CompletedTask;
        }

        async Task VoidAsync()
        {
            // A blank, missing or already voided ticket is refused before any confirm or server
            // call.
            if (!ShowVoidButton)
            {
                await DialogService.ShowAlertAsync("Dieses Los kann nicht eingelöst werden.", "Fehler", "OK");
                return;
            }
            // Cancelling ends here without a server call.
            if (!await DialogService.ShowConfirmAsync("Den Preis jetzt einlösen? Das darf nur ein Mitarbeiter bestätigen.", Ticket.Name, "Einlösen", "Abbrechen"))
            {
                return;
            }
            // When the server refuses, the local ticket stays unchanged.
            if (!await ApiClient.VoidTicket(raffleId, Ticket.Id))
            {
                await DialogService.ShowAlertAsync("Dieses Los kann nicht eingelöst werden.", "Fehler", "OK");
                return;
            }
            Ticket.Voided = true;
            // Reassigning the same object runs the setter, which raises Ticket and the derived
            // flags, so the void button hides and already redeemed shows.
            Ticket = Ticket;
        }
    }
}
