/*
 * Sends the trimmed Query to ApiClient.Search and swaps in a new Results collection built from the
 * cards returned; a selected card goes to OpenCardAsync in the base class.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std.ViewModels;
using SytaTia.XForms.Services;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// Searches listings and news; an empty query searches nothing and shows the hint.
    /// </summary>
    public class SearchViewModel : ViewModelBase
    {
        string query;
        ObservableCollection<CardViewModel> results = new ObservableCollection<CardViewModel>();

        public string Query { get => query; set { query = value; RaisePropertyChanged(() => Query); } }
        public ObservableCollection<CardViewModel> Results { get => results; set { results = value; RaisePropertyChanged(() => Results); RaisePropertyChanged(() => IsResultsEmpty); } }
        public bool IsResultsEmpty => Results.Count == 0;

        public ICommand SearchCommand => new Command(async () => await SearchAsync());
        public ICommand ItemSelectedCommand => new Command<CardViewModel>(async card => await OpenCardAsync(card));

        async Task SearchAsync()
        {
            // A blank query skips the API and clears Results, whose setter raises IsResultsEmpty
            // so the hint shows.
            if (string.IsNullOrWhiteSpace(Query))
            {
                Results = new ObservableCollection<CardViewModel>();
                return;
            }
            IsBusy = true;
            try
            {
                // Trimmed, so a query of "  spa " is sent as "spa".
                Results = new ObservableCollection<CardViewModel>(await ApiClient.Search(Query.Trim()));
            }
            finally
            {
                // The finally clears IsBusy even when the search throws; the exception still
                // leaves the method.
                IsBusy = false;
            }
        }
    }
}
