/*
 * Drives the raffle flow end to end through the app's view models against the in-process portal
 * data: it opens the raffle from the home feed, draws tickets until the pool is empty, and checks
 * how prize and blank tickets behave. Only the first prize is used to exercise voiding, including
 * a cancelled confirmation, a confirmed one and a repeated attempt. The portal's stored ticket is
 * checked so the test covers the server side as well as the screen.
 */
using System;
using System.Linq;
using SytaTia.Portal;
using SytaTia.XForms.Pages;
using SytaTia.XForms.ViewModels;
using Xamarin.Essentials;
using Xunit;

namespace SytaTia.Tests
{
    [Collection("app")]
    public class RaffleTests
    {
        [Fact]
        public void Raffle_card_draws_every_ticket_and_a_prize_is_redeemed_once()
        {
            // The portal draws only while the raffle runs: it runs whatever day the tests do.
            PortalServer.Data.Apps[0].Raffles[0].End = DateTime.Now.AddDays(1);
            Ui.Boot();
            Ui.Eventually(() => Ui.Current is HomePage home && ((LatestListViewModel)home.BindingContext).ActivityStreamItems.Count > 0);
            var home = Ui.Vm<LatestListViewModel>();
            home.ItemSelectedCommand.Execute(home.ActivityStreamItems.First(c => c.ItemType == "Raffle"));
            Ui.Eventually(() => Ui.Current is RaffleDetailsPage && Ui.Vm<RaffleDetailsViewModel>().Raffle != null);
            var raffle = Ui.Vm<RaffleDetailsViewModel>();
            Assert.Equal("Adventsgewinnspiel", raffle.Raffle.Name);
            Assert.Equal("Einzulösen bis 31.12. an der Kasse.", raffle.Raffle.RedeemNotice);

            int prizes = 0, blanks = 0;
            for (var draw = 0; draw < 5; draw++)
            {
                raffle.GetRaffleTicketCommand.Execute(null);
                Ui.Eventually(() => Ui.Current is RaffleDrawTicketPage page && ((RaffleDrawTicketViewModel)page.BindingContext).Ticket != null);
                var drawn = Ui.Vm<RaffleDrawTicketViewModel>();
                Assert.Equal(!drawn.Ticket.Prize, drawn.NoPrize);
                // A blank ticket offers the social link instead of voiding, so the device log is
                // cleared first to make the awaited "open" entry belong to this tap.
                if (drawn.NoPrize)
                {
                    blanks++;
                    DeviceLog.Entries.Clear();
                    drawn.OpenFacebookCommand.Execute(null);
                    Ui.Eventually(() => DeviceLog.Entries.LastOrDefault() == "open https://facebook.example/syrivan");
                    Assert.False(drawn.ShowVoidButton);
                }
                else if (prizes++ == 0)
                {
                    Assert.True(drawn.ShowVoidButton);
                    drawn.VoidTicketCommand.Execute(null);
                    // A negative answer leaves the ticket unvoided, which the button still being
                    // shown confirms.
                    Ui.Answer(false);
                    Assert.True(drawn.ShowVoidButton);
                    drawn.VoidTicketCommand.Execute(null);
                    Ui.Answer();
                    Ui.Eventually(() => drawn.AlreadyRedeemed);
                    Assert.False(drawn.ShowVoidButton);
                    Assert.True(PortalServer.Data.Apps[0].Raffles[0].Tickets.First(t => t.Id == drawn.Ticket.Id).Voided);

                    // Voiding the same ticket again must be refused with an alert rather than a
                    // second confirmation.
                    drawn.VoidTicketCommand.Execute(null);
                    Assert.Equal("Dieses Los kann nicht eingelöst werden.", Ui.Answer());
                }
                SytaTia.XForms.Services.Locator.Resolve<SytaTia.XForms.Services.INavigationService>().NavigateBackAsync();
                Ui.Eventually(() => Ui.Current is RaffleDetailsPage);
            }
            // The seeded pool holds exactly five tickets, three prizes and two blanks, so a sixth
            // draw has nothing left.
            Assert.Equal((3, 2), (prizes, blanks));

            raffle.GetRaffleTicketCommand.Execute(null);
            Assert.Equal("Leider sind keine Lose mehr zu haben.", Ui.Answer());
        }
    }
}
