/*
 * Page code-behind that passes each appearing ListingList item to the view model's
 * ItemAppearingCommand, clears the toolbar once LatestList shows items, and opens the sort picker
 * on click; the BindingContext must be a ListingListViewModel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SytaTia.XForms.ViewModels;
using SytaTia.Models.Std.ViewModels;

using Xamarin.Essentials;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListingListPage : ContentPage
    {
        public ListingListPage()
        {
            InitializeComponent();

            ListingList.ItemAppearing += (sender, e) =>
            {
                // The cast throws if the BindingContext is another type.
                var vm = (ListingListViewModel)BindingContext;
                var item = e.Item as ListingListViewItem;
                // Skipped while IsBusy, so appearing items trigger no command then.
                if (!vm.IsBusy && vm.ItemAppearingCommand.CanExecute(item))
                {
                    vm.ItemAppearingCommand.Execute(item);
                }
            };

            LatestList.ItemAppearing += (sender, e) =>
            {
                if (ToolbarItems.Count > 0)
                    ToolbarItems.Clear();
            };
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        void Sort_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Unfocusing first means each click issues a fresh Focus call.
                if (sortPicker.IsFocused)
                    sortPicker.Unfocus();

                sortPicker.Focus();
            });
        }

    }
}
