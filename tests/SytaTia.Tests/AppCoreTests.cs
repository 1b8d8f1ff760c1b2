using System.Linq;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Pages;
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xunit;
using Menu = SytaTia.Models.Std.ViewModels.Menu;
using MenuItem = SytaTia.XForms.Models.MenuItem;

namespace SytaTia.Tests
{
    /// <summary>
    /// The "app" collection shares the PortalFixture, which starts the portal and sets SYTATIA_API,
    /// and xUnit runs its tests one after another.
    /// </summary>
    [Collection("app")]
    public class AppCoreTests
    {
        [Fact]
        public void Start_shows_menu_and_stream_pages_on_and_opens_a_listing_card()
        {
            Ui.Boot();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            Ui.Eventually(() => menu.MenuItems.Count == 17);
            Assert.Equal("Gastronomie", menu.MenuItems[1].Title);

            Ui.Eventually(() => Ui.Current is HomePage home && ((LatestListViewModel)home.BindingContext).ActivityStreamItems.Count == 10);
            var stream = (LatestListViewModel)Ui.Current.BindingContext;
            Assert.Equal("SyriVan", Ui.Current.Title);
            var list = Ui.Current.FindByName<ListView>("LatestList");

            // Showing row 3 of the first ten loads nothing. Showing row 9, the last loaded, pages
            // in two more (12 in all). Showing row 11 leaves the count at 12.
            Ui.Show(list, 3);
            Assert.Equal(10, stream.ActivityStreamItems.Count);
            Ui.Show(list, 9);
            Ui.Eventually(() => stream.ActivityStreamItems.Count == 12);
            Ui.Show(list, 11);
            Assert.Equal(12, stream.ActivityStreamItems.Count);

            // Tap works by row position, so the index of the item with id l1 is looked up first.
            Ui.Tap(list, stream.ActivityStreamItems.ToList().FindIndex(c => c.ItemId == "l1"));
            Ui.Eventually(() => Ui.Current is ListingPage page && ((ListingViewModel)page.BindingContext).Listing?.Name == "Café am Markt");
            var details = (ListingViewModel)Ui.Current.BindingContext;
            // The expected number is written with a space and stripped, so it compares against
            // +490215112345.
            Assert.Equal("+49021511234 5".Replace(" ", ""), details.Listing.Phone);
            Assert.Equal(4.5, details.Listing.RatingAverage);
            Assert.True(details.ShowGallery);
        }

        [Fact]
        public void Menu_ignores_disabled_and_unknown_entries()
        {
            Ui.Boot();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            Ui.Eventually(() => menu.MenuItems.Count == 17 && Ui.Current is HomePage);

            // One entry has a known type but is disabled, the other an unknown type; neither may
            // navigate away from home.
            var disabled = new MenuItem(new Menu { Title = "Alt", Type = "Search", IsEnabled = false });
            var unknown = new MenuItem(new Menu { Title = "?", Type = "Teleport" });
            menu.ItemSelectedCommand.Execute(disabled);
            menu.ItemSelectedCommand.Execute(unknown);
            Assert.IsType<HomePage>(Ui.Current);
        }

        [Fact]
        public void Loads_that_fail_from_the_menu_or_at_the_start_show_the_error_page()
        {
            Ui.Boot();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            Ui.Eventually(() => menu.MenuItems.Count == 17);
            var portal = System.Environment.GetEnvironmentVariable("SYTATIA_API");
            // Points the app at port 1 on the loopback so the portal loads fail. The finally block
            // puts the saved address back for the tests that follow.
            System.Environment.SetEnvironmentVariable("SYTATIA_API", "http://127.0.0.1:1");
            try
            {
                menu.ItemSelectedCommand.Execute(menu.MenuItems.Single(m => m.Title == "Gastronomie"));
                Ui.Eventually(() => Ui.Current is ErrorPage);

                // Boots again without waiting for home, because the start's own load fails too and
                // ends on the error page.
                Ui.Boot(toHome: false);
                Ui.Eventually(() => Ui.Current is ErrorPage);
                Assert.Equal("Die Daten konnten nicht geladen werden.", Ui.Vm<ErrorViewModel>().ErrorMessage);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("SYTATIA_API", portal);
            }
        }
    }
}
