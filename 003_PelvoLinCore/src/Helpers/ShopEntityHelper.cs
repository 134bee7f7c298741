/*
 * Builds and reads pin tags of the form prefix plus entity Id, where the prefix records whether
 * the pin is BuyWay, sensor parking or the "ab-" kind.
 */
using System.Linq;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;

namespace PelvoLin.Core.Helpers
{
    public static class ShopEntityHelper
    {
        public const string BuyWayExtension =     "bw-";
        public const string DorvatecExtension =   "ab-";
        public const string SensorParkingExtension = "sp-";

        public static int GetIdFromTag(string tag)
        {
            // The Id is taken from the text after the last dash, so "bw-42" gives 42. A null tag
            // or a non-numeric tail makes this throw.
            var split = tag.Split('-');

            return int.Parse(split.TakeLast(1).First());
        }

        public static string CreateTagFromEntity(ShopPinEntity entity)
        {
            // IsBuyway takes priority over IsSensorParking, and an entity with neither flag gets
            // the "ab-" prefix.
            if (entity.IsBuyway)
            {
                return BuyWayExtension + entity.Id.ToString();
            }
            else
            {
                if (entity.IsSensorParking)
                {
                    return SensorParkingExtension + entity.Id.ToString();
                }
                
                return DorvatecExtension + entity.Id.ToString();
            }
        }

        public static PinTypeEnum GetTypeFromTag(string tag)
        {
            // The prefixes are matched with Contains and not StartsWith, with "ab-" checked first.
            // Any tag matching neither prefix, including "sp-" tags, is treated as ParkingSensor.
            if (tag.Contains(DorvatecExtension))
            {
                return PinTypeEnum.DorvaTec;
            }
            else if (tag.Contains(BuyWayExtension))
            {
                return PinTypeEnum.BuyWay;
            }

            return PinTypeEnum.ParkingSensor;
        }
    }
}
