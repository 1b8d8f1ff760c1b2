/*
 * Drives the booted app through its view models to check news details, search and HTML page
 * entries from start to finish. Each test calls Start, which boots the app through Ui.Boot and
 * waits until the menu and the home feed have loaded. It then executes commands on view models and
 * polls with Ui.Eventually, because navigation and loading finish asynchronously. The class
 * belongs to the "app" collection, so xUnit runs it one test at a time rather than in parallel
 * with other classes in that collection.
 */
using System.Linq;
using SytaTia.XForms.Pages;
using SytaTia.XForms.Services;
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace SytaTia.Tests
{
    [Collection("app")]
    public class ContentTests
    {
        /// <summary>
        /// Returns the menu view model only once both the menu entries and the home page's activity
        /// stream are non-empty; tests that pick a feed card or a menu entry rely on this wait.
        /// </summary>
        static MenuViewModel Start()
        {
            Ui.Boot();
            var menu = (MenuViewModel)Ui.Main.Master.BindingContext;
            Ui.Eventually(() => menu.MenuItems.Count > 0 && Ui.Current is HomePage home && ((LatestListViewModel)home.BindingContext).ActivityStreamItems.Count > 0);
            return menu;
        }

        [Fact]
        public void News_card_shows_the_item_and_its_listing_name_opens_the_listing()
        {
            Start();
            var home = Ui.Vm<LatestListViewModel>();
            // Selecting the card with item id n1 opens the news details; the details item is
            // filled in asynchronously, so the wait also checks it is no longer null.
            home.ItemSelectedCommand.Execute(home.ActivityStreamItems.First(c => c.ItemId == "n1"));
            Ui.Eventually(() => Ui.Current is NewsDetailsPage && Ui.Vm<NewsDetailsViewModel>().Item != null);
            var news = Ui.Vm<NewsDetailsViewModel>().Item;
            Assert.Equal(("Neuer Wochenmarkt", "Hofladen Gartenweg", "20.11.2026"), (news.HeadLine, news.BelongsToName, news.DisplayDateString));
            Assert.Single(news.Hyperlinks);

            // Tapping the news item opens the listing it belongs to, here l4.
            Ui.Vm<NewsDetailsViewModel>().ItemTappedCommand.Execute(news);
            Ui.Eventually(() => Ui.Current is ListingPage page && ((ListingViewModel)page.BindingContext).Listing?.Id == "l4");
        }

        [Fact]
        public void Search_finds_listings_and_news_and_an_empty_query_shows_the_hint()
        {
            var menu = Start();
            menu.ItemSelectedCommand.Execute(menu.MenuItems.First(m => m.Title == "Suche"));
            Ui.Eventually(() => Ui.Current is SearchPage);
            var search = Ui.Vm<SearchViewModel>();
            Assert.True(search.IsResultsEmpty);

            // A whitespace-only query leaves the results empty, the same state as before any
            // search.
            search.Query = "   ";
            search.SearchCommand.Execute(null);
            Assert.True(search.IsResultsEmpty);

            search.Query = "Kaffee";
            search.SearchCommand.Execute(null);
            // Results arrive asynchronously, and the expected order puts the listing before the
            // offer.
            Ui.Eventually(() => search.Results.Count == 2);
            Assert.Equal(new[] { "Listing", "Offer" }, search.Results.Select(r => r.ItemType));
            Assert.False(search.IsResultsEmpty);

            search.ItemSelectedCommand.Execute(search.Results[0]);
            Ui.Eventually(() => Ui.Current is ListingPage page && ((ListingViewModel)page.BindingContext).Listing?.Id == "l1");
        }

        [Fact]
        public void Page_entries_show_their_html_and_a_failed_load_lands_on_the_error_page()
        {
            var menu = Start();
            menu.ItemSelectedCommand.Execute(menu.MenuItems.First(m => m.Title == "Impressum"));
            Ui.Eventually(() => Ui.Current is PagePage && Ui.Vm<PageViewModel>().Html != null);
            Assert.Equal("Impressum", Ui.Current.Title);
            Assert.Contains("Marktplatz 1", ((HtmlWebViewSource)((WebView)((ContentPage)Ui.Current).Content).Source).Html);

            // Navigating with an unknown page key ends on the error page with its not-found
            // message, and the detail stack then holds two pages.
            var nav = Locator.Resolve<INavigationService>();
            nav.NavigateToAsync(typeof(PageViewModel), "missing");
            Ui.Eventually(() => Ui.Current is ErrorPage);
            Assert.Equal("Diese Seite wurde nicht gefunden.", Ui.Vm<ErrorViewModel>().ErrorMessage);
            Assert.Equal(2, ((NavigationPage)Ui.Main.Detail).StackDepth);
        }
    }
}
