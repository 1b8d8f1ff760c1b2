using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// Base of every page's view model: change notification, busy flag, the navigation and dialog
    /// services, and the initialization the navigation runs with the page's parameter.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        protected INavigationService NavigationService => Locator.Resolve<INavigationService>();
        protected IDialogService DialogService => Locator.Resolve<IDialogService>();

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public virtual Task InitializeAsync(object navigationData) => Task.FromResult(false);

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Opens a card of a stream or search by its kind; a kind the app does not know does
        /// nothing.
        /// </summary>
        protected Task OpenCardAsync(CardViewModel card)
        {
            switch (card?.ItemType)
            {
                case "Listing":
                    return NavigationService.NavigateToAsync(typeof(ListingViewModel), new ListingViewModelNavigationParameter { ListingId = card.ItemId });
                default:
                    return Task.CompletedTask;
            }
        }
    }
}
