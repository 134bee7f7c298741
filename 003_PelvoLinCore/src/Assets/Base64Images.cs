namespace PelvoLin.Core.Assets
{
    /// <summary>
    /// Built-in pin and icon images, base64 encoded (AllImage as a data url, as the filter lists
    /// show it). Blank placeholders for now.
    /// </summary>
    public static class Base64Images
    {
        private const string Blank = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

        public const string GreenPin = Blank;
        public const string RedPin = Blank;
        public const string ParkingImage = Blank;
        public const string ParkingFacilityImage = Blank;
        public const string AllImage = "data:image/png;base64," + Blank;
    }
}
