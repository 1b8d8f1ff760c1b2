using Xamarin.Essentials;

namespace SytaTia.XForms.Helpers
{
    public static class MapHelper
    {
        /// <summary>
        /// Distance between two points; unit 'M' gives miles, 'N' nautical miles, anything else
        /// kilometres.
        /// </summary>
        public static double CalculateDistance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            var km = Location.CalculateDistance(lat1, lon1, lat2, lon2, DistanceUnits.Kilometers);
            switch (unit)
            {
                case 'M':
                    return km / 1.609344;
                case 'N':
                    return km / 1.852;
                default:
                    return km;
            }
        }
    }
}
