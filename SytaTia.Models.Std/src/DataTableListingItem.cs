namespace SytaTia.Models.Std
{
    /// <summary>
    /// A nearby listing as the around-me call returns it, with its coordinates.
    /// </summary>
    public class DataTableListingItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}
