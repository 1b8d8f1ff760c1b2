/*
 * Colours an icon by open state: turning IsOpen on saves the current IconColor and paints the icon
 * green, and turning it off restores the saved colour.
 */
using Plugin.Iconize;
using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// Opening-hours icon: green while the listing is open, the set icon colour while it is closed.
    /// </summary>
    public class WorkingHours : IconImage
    {
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(WorkingHours), false, propertyChanged: OnIsOpenChanged);

        /// <summary>
        /// This stays default until IsOpen first becomes true; while it is default, switching to
        /// closed leaves IconColor unchanged.
        /// </summary>
        Color closedColor;

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        static void OnIsOpenChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (WorkingHours)bindable;
            if ((bool)newValue)
            {
                view.closedColor = view.IconColor;
                view.IconColor = Color.Green;
            }
            else if (view.closedColor != default(Color))
            {
                view.IconColor = view.closedColor;
            }
        }
    }
}
