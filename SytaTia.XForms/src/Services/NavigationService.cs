using System;
using System.Linq;
using System.Threading.Tasks;
using SytaTia.XForms.Pages;
using SytaTia.XForms.ViewModels;
using Xamarin.Forms;

namespace SytaTia.XForms.Services
{
    public interface INavigationService
    {
        Task InitializeAsync();
        Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;
        Task NavigateToAsync(Type viewModelType, object parameter = null);
        Task NavigateToRootAsync(Type viewModelType, object parameter = null);
        Task NavigateBackAsync();
        Task RemoveLastFromBackStackAsync();
        Task PushAsync(Page page);
    }

    /// <summary>
    /// Builds the page of a view model (XxxViewModel shows Pages.XxxPage), binds it, shows it in
    /// the main page's Detail and initializes the view model with the parameter.
    /// </summary>
    public class NavigationService : INavigationService
    {
        static MainPage Main => Application.Current.MainPage as MainPage;

        static NavigationPage Detail => Main?.Detail as NavigationPage;

        public async Task InitializeAsync()
        {
            var main = new MainPage();
            var viewModel = (ViewModelBase)Locator.Resolve(typeof(MainViewModel));
            main.BindingContext = viewModel;
            Application.Current.MainPage = main;
            try
            {
                await viewModel.InitializeAsync(null);
            }
            catch (Exception ex)
            {
                // Without the menu the app can't go on: the error page says why.
                await ShowAsync(typeof(ErrorViewModel), ex, SetDetail);
                return;
            }
            await NavigateToRootAsync(typeof(LatestListViewModel));

            // The link the app was launched with opens on top of the home page, once.
            var target = DeepLink.Parse(App.GoToDeepLink);
            App.GoToDeepLink = null;
            if (target != null)
            {
                await NavigateToAsync(target.Item1, target.Item2);
            }
        }

        public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase
            => NavigateToAsync(typeof(TViewModel));

        public Task NavigateToAsync(Type viewModelType, object parameter = null)
            => ShowAsync(viewModelType, parameter, PushAsync);

        /// <summary>A menu choice: the page becomes the Detail's first page and the menu closes.</summary>
        public Task NavigateToRootAsync(Type viewModelType, object parameter = null)
            => ShowAsync(viewModelType, parameter, SetDetail);

        /// <summary>Shows a page that has no view model (the scanner) on top; the menu closes.</summary>
        public Task PushAsync(Page page)
        {
            Main.IsPresented = false;
            return Detail == null ? SetDetail(page) : Detail.PushAsync(page);
        }

        public Task NavigateBackAsync() => Detail?.PopAsync() ?? Task.CompletedTask;

        /// <summary>Takes the page below the current one off the stack.</summary>
        public Task RemoveLastFromBackStackAsync()
        {
            var stack = Detail?.Navigation.NavigationStack;
            if (stack != null && stack.Count > 1)
            {
                Detail.Navigation.RemovePage(stack[stack.Count - 2]);
            }
            return Task.CompletedTask;
        }

        static Task SetDetail(Page page)
        {
            Main.Detail = new CustomNavigationPage(page);
            Main.IsPresented = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the page, then loads it; a page whose load fails gives way to the error page.
        /// </summary>
        static async Task ShowAsync(Type viewModelType, object parameter, Func<Page, Task> show)
        {
            var page = (Page)Activator.CreateInstance(GetPageType(viewModelType));
            var viewModel = (ViewModelBase)Locator.Resolve(viewModelType);
            page.BindingContext = viewModel;
            await show(page);
            try
            {
                await viewModel.InitializeAsync(parameter);
            }
            catch (Exception ex) when (viewModelType != typeof(ErrorViewModel))
            {
                if (Detail?.CurrentPage == page && Detail.StackDepth > 1)
                {
                    await ShowAsync(typeof(ErrorViewModel), ex, Detail.PushAsync);
                    Detail.Navigation.RemovePage(page);
                }
                else
                {
                    await ShowAsync(typeof(ErrorViewModel), ex, SetDetail);
                }
            }
        }

        static Type GetPageType(Type viewModelType)
        {
            var name = viewModelType == typeof(LatestListViewModel)
                ? "HomePage"
                : viewModelType.Name.Replace("ViewModel", "Page");
            return typeof(MainPage).Assembly.GetType(typeof(MainPage).Namespace + "." + name)
                ?? throw new InvalidOperationException("No page for " + viewModelType.Name);
        }
    }
}
