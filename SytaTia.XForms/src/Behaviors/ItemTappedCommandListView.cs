/*
 * Lets XAML bind a command to a ListView's item taps through an attached property. Setting the
 * property hooks the list's ItemTapped event. Each tap then clears the selection and runs the
 * command with the tapped item if the command can execute it.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SytaTia.XForms.Behaviors
{
    /// <summary>
    /// Attached command that a ListView runs with the tapped row; the selection is cleared so the
    /// same row can be tapped again.
    /// </summary>
    public static class ItemTappedCommandListView
    {
        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.CreateAttached("ItemTappedCommand", typeof(ICommand), typeof(ItemTappedCommandListView), null, propertyChanged: OnItemTappedCommandChanged);

        public static ICommand GetItemTappedCommand(BindableObject view) => (ICommand)view.GetValue(ItemTappedCommandProperty);

        public static void SetItemTappedCommand(BindableObject view, ICommand value) => view.SetValue(ItemTappedCommandProperty, value);

        static void OnItemTappedCommandChanged(BindableObject view, object oldValue, object newValue)
        {
            if (view is ListView listView)
            {
                // Unhooking first keeps one handler per list when the command is replaced; a null
                // command leaves the list unhooked.
                listView.ItemTapped -= OnItemTapped;
                if (newValue != null)
                {
                    listView.ItemTapped += OnItemTapped;
                }
            }
        }

        static void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = (ListView)sender;
            var command = GetItemTappedCommand(listView);
            // This runs before the command, so the row is not left highlighted even when the
            // command refuses the item.
            listView.SelectedItem = null;
            if (command != null && command.CanExecute(e.Item))
            {
                command.Execute(e.Item);
            }
        }
    }
}
