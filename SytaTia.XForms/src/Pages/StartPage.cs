/*
 * Tab container in which each added page becomes its own navigation tab, found later by the type
 * of the page at the root of that tab's stack. TrySetCurrentPage switches tabs, and
 * ClearNavigationForPage pops a tab back to its root. Selecting a disabled tab is undone, and once
 * the page has first appeared, each accepted change is announced through MessagingCenter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace SytaTia.XForms.Pages
{
    public class StartPage : TabbedPage
    {
        /// <summary>
        /// Last accepted page, restored when a disabled tab is chosen; it starts as the first page
        /// passed to AddPage.
        /// </summary>
        private Page previousPage;

        /// <summary>
        /// Set on first appearance; until then tab changes send no message.
        /// </summary>
        private bool isReady;

        public StartPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            this.CurrentPageChanged += this.OnCurrentPageChanged;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (this.isReady == false)
            {
                MessagingCenter.Send(this, "iOSMainPageCurrentChanged");

                this.isReady = true;
            }
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
        }

        public void AddPage(Page page, string title, string icon)
        {
            // Tab icons are set only on iOS; other platforms get an empty icon.
            var p = new CustomNavigationPage(page)
            {
                Title = title,
                Icon = Device.OS == TargetPlatform.iOS ? icon : string.Empty
            };

            if (this.previousPage == null)
            {
                this.previousPage = page;
            }

            this.Children.Add(p);
        }

        public bool TrySetCurrentPage(Page requiredPage)
        {
            return this.TrySetCurrentPage(requiredPage.GetType());
        }

        public bool TrySetCurrentPage(Type requiredPageType)
        {
            var tab = this.GetTabPageWithInitial(requiredPageType);

            if (tab != null)
            {
                // Clearing first turns the next assignment into a real change, so
                // CurrentPageChanged fires even when this tab is already current. The handler
                // ignores the null step.
                this.CurrentPage = null;
                this.CurrentPage = tab;
            }

            return tab != null;
        }

        public async Task ClearNavigationForPage(Type type)
        {
            var tab = this.GetTabPageWithInitial(type);

            if (tab != null)
            {
                await tab.Navigation.PopToRootAsync(false);
            }
        }

        private CustomNavigationPage GetTabPageWithInitial(Type type)
        {
            // Matches only the exact root page type, not subclasses; returns null when no tab has
            // that root.
            return this.Children.OfType<CustomNavigationPage>()?.FirstOrDefault(p => p.CurrentPage.Navigation.NavigationStack.Count > 0 && p.CurrentPage.Navigation.NavigationStack[0].GetType() == type);
        }

        private void OnCurrentPageChanged(object sender, EventArgs e)
        {
            if (this.CurrentPage == null)
            {
                return;
            }

            if (this.CurrentPage.IsEnabled == false)
            {
                this.CurrentPage = this.previousPage;
                return;
            }

            this.previousPage = this.CurrentPage;

            if (this.isReady == true)
            {
                MessagingCenter.Send(this, "iOSMainPageCurrentChanged");
            }
        }
    }
}
