/*
 * Passes the navigation data straight on to its menu view model, whose initialization loads the
 * menu entries.
 */
using System.Threading.Tasks;

namespace SytaTia.XForms.ViewModels
{
    /// <summary>
    /// The main page: its menu.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        public MenuViewModel MenuViewModel { get; } = new MenuViewModel();

        public override Task InitializeAsync(object navigationData) => MenuViewModel.InitializeAsync(navigationData);
    }
}
