/*
 * Keeps a TextCell's text in step with two bindable times; a change to either Start or End
 * rebuilds the whole text from both.
 */
using System;
using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// A cell that shows a span as "HH:mm - HH:mm".
    /// </summary>
    public class TimeSpanCell : TextCell
    {
        public static readonly BindableProperty StartProperty =
            BindableProperty.Create(nameof(Start), typeof(TimeSpan), typeof(TimeSpanCell), TimeSpan.Zero, propertyChanged: OnSpanChanged);
        public static readonly BindableProperty EndProperty =
            BindableProperty.Create(nameof(End), typeof(TimeSpan), typeof(TimeSpanCell), TimeSpan.Zero, propertyChanged: OnSpanChanged);

        public TimeSpan Start
        {
            get => (TimeSpan)GetValue(StartProperty);
            set => SetValue(StartProperty, value);
        }

        public TimeSpan End
        {
            get => (TimeSpan)GetValue(EndProperty);
            set => SetValue(EndProperty, value);
        }

        static void OnSpanChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = (TimeSpanCell)bindable;
            // hh is the span's hours component, so 9 hours 5 minutes shows as 09:05 and whole days
            // are not shown. Until either value changes from its zero default, the text is not set
            // at all.
            cell.Text = $"{cell.Start:hh\\:mm} - {cell.End:hh\\:mm}";
        }
    }
}
