using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// Grouped list of buttons; ActiveItem is the group that is open.
    /// </summary>
    public class ButtonListView : ListView
    {
        public static readonly BindableProperty ActiveItemProperty =
            BindableProperty.Create(nameof(ActiveItem), typeof(object), typeof(ButtonListView), null, BindingMode.TwoWay);

        public object ActiveItem
        {
            get => GetValue(ActiveItemProperty);
            set => SetValue(ActiveItemProperty, value);
        }
    }
}
