/*
 * Lists the children of the category passed in as the navigation parameter and drills down on a
 * tap. A child that has children of its own opens another instance of this screen for itself. A
 * leaf opens the listing list for its category, with the Listing list type. Nothing is fetched
 * here; the whole tree comes in with the parameter.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SytaTia.Models.Std;
using SytaTia.Models.Std.Types;
using Xamarin.Forms;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// A category's sub-categories; one with sub-categories of its own goes deeper, the others
    /// open their listings.
    /// </summary>
    public class CategoryViewModel : ViewModelBase
    {
        string pageTitle;
        string categoryId;
        ObservableCollection<Category> selectedNodes = new ObservableCollection<Category>();

        public string PageTitle { get => pageTitle; set { pageTitle = value; RaisePropertyChanged(() => PageTitle); } }
        public string CategoryId { get => categoryId; set { categoryId = value; RaisePropertyChanged(() => CategoryId); } }
        public ObservableCollection<Category> SelectedNodes { get => selectedNodes; set { selectedNodes = value; RaisePropertyChanged(() => SelectedNodes); } }

        public ICommand ItemSelectedCommand => new Command<Category>(async node => await OpenAsync(node));

        public override Task InitializeAsync(object navigationData)
        {
            var category = (Category)navigationData;
            PageTitle = category.Name;
            CategoryId = category.Id;
            // The children are copied into a new collection; a null Children makes this
            // constructor throw.
            SelectedNodes = new ObservableCollection<Category>(category.Children);
            return Task.CompletedTask;
        }

        Task OpenAsync(Category node)
        {
            // A null Children counts as a leaf, because the lifted comparison with a null count
            // gives false.
            if (node.Children?.Count > 0)
            {
                return NavigationService.NavigateToAsync(typeof(CategoryViewModel), node);
            }
            return NavigationService.NavigateToAsync(typeof(ListingListViewModel), new ListingListViewModelNavigationParameter
            {
                CategoryId = node.Id,
                CategoryTitle = node.Name,
                ListType = ListType.Listing
            });
        }
    }
}
