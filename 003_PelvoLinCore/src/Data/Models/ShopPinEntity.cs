/*
 * Local row for a map pin, with titles and addresses in En and El variants, coordinates, category
 * data and type flags. ShopEntityHelper reads IsBuyway and IsSensorParking to choose the pin's tag
 * prefix.
 */
using PelvoLin.Core.Data.Models.LocalDbModels;
using PelvoLin.Core.Helpers;

namespace PelvoLin.Core.Data.Models
{
    public class ShopPinEntity : BaseEntity
    {
        public string ShopId { get; set; }
        /// <summary>
        /// The four text fields start as empty strings, so unset titles and addresses read as ""
        /// and not null.
        /// </summary>
        public string ShopTitleEn { get; set; } = "";
        public string ShopTitleEl { get; set; } = "";
        public string AddressEn { get; set; } = "";

        public string AddressEl { get; set; } = "";

        public string CategoryImage { get; set; }

        /// <summary>
        /// Coordinates are kept as strings, so readers must parse them before using them as
        /// numbers.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string PinImage { get; set; }

        public int CategoryId { get; set; }

        public bool IsFree { get; set; }

        public string Facilities { get; set; }
        public bool IsSensorParking { get; set; }
        public bool IsBuyway { get; set; }
    }
}
