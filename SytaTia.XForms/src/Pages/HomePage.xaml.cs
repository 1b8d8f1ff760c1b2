/*
 * Loads the page's compiled XAML, then passes each LatestList item that appears to the bound view
 * model's ItemAppearingCommand, unless the view model is busy.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SytaTia.XForms.ViewModels;

using SytaTia.Models.Std.ViewModels;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();

            // LatestList is created by InitializeComponent, so this subscription must come after
            // that call.
            LatestList.ItemAppearing += (sender, e) => {
                // BindingContext is read when each item appears, so a context set after
                // construction is used.
                LatestListViewModel vm = (LatestListViewModel)BindingContext;
                CardViewModel item = e.Item as CardViewModel;
                if (vm.IsBusy == false && vm.ItemAppearingCommand.CanExecute(item))
                {
                    vm.ItemAppearingCommand.Execute(item);
                }
            };
        }
    }
}
