/*
 * Holds a postal address with building, floor and room, plus map coordinates; Latitude and
 * Longitude stay 0 when never set.
 */
namespace SytaTia.Models.Pcl.Base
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

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
