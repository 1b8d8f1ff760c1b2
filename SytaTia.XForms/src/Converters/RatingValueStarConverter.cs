/*
 * Chooses a filled or outlined star icon for one star position, given as the converter parameter;
 * it is filled when it does not exceed the rating. With rating 3, positions 1 to 3 are filled and
 * 4 to 5 outlined.
 */
using System;

using Xamarin.Forms;

namespace SytaTia.XForms.Converters
{
    class RatingValueStarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int ratingValue = System.Convert.ToInt32(value);

            if (short.Parse(parameter.ToString()) <= ratingValue)
            {
                return "md-star";
            }

            return "md-star-border";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
