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
        public void Raffle_card_draws_tickets_until_a_prize_which_is_redeemed_once()
        {
            Ui.Boot();
            Ui.Eventually(() => Ui.Current is HomePage home && ((LatestListViewModel)home.BindingContext).ActivityStreamItems.Count > 0);
            var home = Ui.Vm<LatestListViewModel>();
            home.ItemSelectedCommand.Execute(home.ActivityStreamItems.First(c => c.ItemType == "Raffle"));
            Ui.Eventually(() => Ui.Current is RaffleDetailsPage && Ui.Vm<RaffleDetailsViewModel>().Raffle != null);
            var raffle = Ui.Vm<RaffleDetailsViewModel>();
            Assert.Equal("Adventsgewinnspiel", raffle.Raffle.Name);
            Assert.Equal("Einzulösen bis 31.12. an der Kasse.", raffle.Raffle.RedeemNotice);

            RaffleDrawTicketViewModel drawn;
            do
            {
                raffle.GetRaffleTicketCommand.Execute(null);
                Ui.Eventually(() => Ui.Current is RaffleDrawTicketPage page && ((RaffleDrawTicketViewModel)page.BindingContext).Ticket != null);
                drawn = Ui.Vm<RaffleDrawTicketViewModel>();
                Assert.Equal(!drawn.Ticket.Prize, drawn.NoPrize);
                if (drawn.NoPrize)
                {
                    drawn.OpenFacebookCommand.Execute(null);
                    Ui.Eventually(() => DeviceLog.Entries.LastOrDefault() == "open https://facebook.example/syrivan");
                    Assert.False(drawn.ShowVoidButton);
                    SytaTia.XForms.Services.Locator.Resolve<SytaTia.XForms.Services.INavigationService>().NavigateBackAsync();
                    Ui.Eventually(() => Ui.Current is RaffleDetailsPage);
                }
            }
            while (drawn.NoPrize);

            Assert.True(drawn.ShowVoidButton);
            drawn.VoidTicketCommand.Execute(null);
            Ui.Answer(false);
            Assert.True(drawn.ShowVoidButton);
            drawn.VoidTicketCommand.Execute(null);
            Ui.Answer();
            Ui.Eventually(() => drawn.AlreadyRedeemed);
            Assert.False(drawn.ShowVoidButton);
            Assert.True(PortalServer.Data.Apps[0].Raffles[0].Tickets.First(t => t.Id == drawn.Ticket.Id).Voided);

            drawn.VoidTicketCommand.Execute(null);
            Assert.Equal("Dieses Los kann nicht eingelöst werden.", Ui.Answer());
        }
    }

    public class RaffleRuleTests
    {
        [Fact]
        public void Draws_run_out_and_only_a_drawn_prize_is_redeemed_once()
        {
            var app = PortalData.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "portal.json")).Apps[0];
            var raffle = app.Raffles[0];
            var random = new Random(7);
            Assert.Null(Raffles.Draw(app, raffle, random, raffle.Start.AddDays(-1)));
            Assert.False(Raffles.Void(raffle, "t1"));

            var now = raffle.Start.AddDays(1);
            var tickets = Enumerable.Range(0, 5).Select(_ => Raffles.Draw(app, raffle, random, now)).ToList();
            Assert.Equal(new[] { "t1", "t2", "t3", "t4", "t5" }, tickets.Select(t => t.Id).OrderBy(id => id));
            Assert.Null(Raffles.Draw(app, raffle, random, now));
            Assert.Equal("https://media.example/Public_Data/syrivan/Raffle/r1/niete.jpg", tickets.First(t => t.Id == "t4").ImageUrl);

            Assert.False(Raffles.Void(raffle, "t4"));
            Assert.True(Raffles.Void(raffle, "t2"));
            Assert.False(Raffles.Void(raffle, "t2"));
            Assert.False(Raffles.Void(raffle, "unknown"));
        }
    }
}
