/*
 * Wraps a bound value's text in a new HtmlWebViewSource so a WebView can show it as HTML; a null
 * value gives a source with no Html set. One-way only.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace SytaTia.XForms.Converters
{
    public class HtmlSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var source = new HtmlWebViewSource();

            if (value != null)
            {
                source.Html = value.ToString();
            }

            return source;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
