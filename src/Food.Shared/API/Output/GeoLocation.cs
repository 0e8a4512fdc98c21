namespace Selvevel.Food.Shared.API.Output
{
    /// <summary>
    /// The address found for a zip code and house number.
    /// </summary>
    public class GeoLocation
    {
        public string Street { get; set; }

        public string Number { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
