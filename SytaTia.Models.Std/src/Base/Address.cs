/*
 * Postal address with building, floor, room and coordinates; no field is validated.
 */
using System;

namespace SytaTia.Models.Std.Base
{
    public class Address
    {
        public string Street { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Building { get; set; }
        public string Floor { get; set; }
        public string RoomNo { get; set; }
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }

        /// <summary>
        /// Joins only street, zip and city with single spaces; a null part becomes empty and leaves
        /// the spaces around it.
        /// </summary>
        public override string ToString()
        {
            return Street + " " + Zip + " " + City;
        }
    }
}
