/*
 * Decodes an encoded polyline into latitude/longitude pairs; each value is a delta from the
 * previous point, split into 5-bit chunks stored as printable characters.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Maps.Util
{
    public static class Util
    {
        public static List<Tuple<double,double>> DecodePolyline(string encodedPolyline)
        {
            // Null or empty input returns null, not an empty list.
            if (string.IsNullOrEmpty(encodedPolyline))
                return null;

            List<Tuple<double, double>> list = new List<Tuple<double, double>>();
            int index = 0;
            char[] chars = encodedPolyline.ToCharArray();
            int latitude = 0;
            int longitude = 0;
            while (index < chars.Length)
            {
                int chunk;
                int latResult = 0;
                int latShift = 0;
                bool hasMoreLat;
                do
                {
                    // Subtracting '?' (63) leaves 5 data bits plus a continuation flag at 32; '_'
                    // (95) gives 32, meaning zero bits with more to follow.
                    chunk = checked(chars[index++] - '?');
                    latResult |= (chunk & 31) << latShift;
                    latShift += 5;
                    hasMoreLat = chunk >= 32 && index < chars.Length;
                }
                while (hasMoreLat);
                // A latitude that ends at the final character has no longitude, so it is dropped.
                if (index >= chars.Length)
                    break;
                // The low bit holds the sign: 4 becomes 2, while 3 becomes ~1, which is -2.
                latitude += ((latResult & 1) == 1 ? ~(latResult >> 1) : latResult >> 1);
                int lngResult = 0;
                int lngShift = 0;
                bool hasMoreLng;
                do
                {
                    chunk = checked(chars[index++] - '?');
                    lngResult |= (chunk & 31) << lngShift;
                    lngShift += 5;
                    hasMoreLng = chunk >= 32 && index < chars.Length;
                }
                while (hasMoreLng);
                // Stops only when the input ended while the continuation flag was still set.
                if (index >= chars.Length && chunk >= 32)
                    break;
                longitude += ((lngResult & 1) == 1 ? ~(lngResult >> 1) : lngResult >> 1);
                // The integers carry five decimal places.
                list.Add(new Tuple<double, double>(latitude / 100000.0, longitude / 100000.0));
            }
            return list;
        }
    }
}
