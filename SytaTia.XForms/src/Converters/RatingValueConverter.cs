/*
 * Turns a rating into a fixed text label, one for each whole value from 1 to 5 and a fallback
 * label for anything else. Convert.ToInt32 returns 0 for null, so a missing rating gets the
 * fallback. A double 4.6 rounds to 5, and a non-numeric string throws.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace SytaTia.XForms.Converters
{
    class RatingValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int ratingValue = System.Convert.ToInt32(value);

            switch (ratingValue)
            {
                case 1:
                    return "Ungenügend";
                case 2:
                    return "Mangelhaft";
                case 3:
                    return "Befriedigend";
                case 4:
                    return "Sehr gut";
                case 5:
                    return "Ausgezeichnet";
                default:
                    return "Keine Angabe";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
