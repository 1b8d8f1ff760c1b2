/*
 * Formats a DateTime with the short date pattern "d" of the current culture and ignores the
 * culture argument. Any other value, null included, shows a fixed placeholder text. Converting
 * back is not supported.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace SytaTia.XForms.Converters
{
    class DateValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime dateValue)
            {
                return dateValue.ToString("d", CultureInfo.CurrentCulture);
            }

            return "Kein Datum";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
