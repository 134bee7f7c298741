using System;

namespace PelvoLin.Api.Dto.NicosiaMunicipality
{
    /// <summary>
    /// No JSON attributes. Keys must match these PascalCase names as the service sends them.
    /// </summary>
    public class ParkingSensorsObject
    {
        public bool IsFree { get; set; }

        // Returns true if there has been no data coming from the sensor for longer than X hours
        public bool IsOffline { get; set; }

        // True if the sensor is at a Paid parking area and is not validated or expired
        public bool IsViolated { get; set; }

        // sensor inspection status
        public int InspectionStatus { get; set; }

        // inspection status name
        public string InspectionStatusName { get; set; }

        // sensor (-emulated) battery status percentage
        public float BatteryStatus { get; set; }

        // the timestamp of the latest status change, usually called a second or two after the message
        // with the new status is received
        // for free parking spots this is the moment the spot became Free
        // for paid parking spots this is the moment the spot became Occupied
        public DateTime StatusChangedDate { get; set; }

        // navigation status
        public bool InNavigation { get; set; }

        // payment policy object
        public Paymentpolicy PaymentPolicy { get; set; }

        // ID
        public int ID { get; set; }

        // ref
        public string Ref { get; set; }

        // name
        public string Name { get; set; }

        // type
        public int Type { get; set; }

        // city ID
        public int CityID { get; set; }

        // city name
        public string CityName { get; set; }

        // parking lot ID
        public int ParkingLotID { get; set; }

        // parking lot name
        public string ParkingLotName { get; set; }

        // region ID
        public int RegionID { get; set; }

        // region name
        public string RegionName { get; set; }

        // zone ID
        public int ZoneID { get; set; }

        // zone name
        public string ZoneName { get; set; }

        // latitude coordinate
        public float Lat { get; set; }

        // longitude coordinate
        public float Lng { get; set; }

        // True when a sensor is linked to a spot
        public bool IsLocated { get; set; }

        // violation date
        public string ViolationDate { get; set; }

        // violation time
        public string ViolationTime { get; set; }

        // -1 when not violated; a number above zero otherwise
        public float InViolationTime { get; set; }
    }

    /// <summary>
    /// Nested in each sensor. Costs are integers in the currency's units.
    /// </summary>
    public class Paymentpolicy
    {
        public int MinUnit { get; set; }
        public int TimeUnit { get; set; }
        public int UnitCost { get; set; }
        // 1 for €, 2 for CY£
        public int Currency { get; set; }
        // Maximum Initial Time (in minutes)
        public int MaxTime { get; set; }
        // True if the parking lot is Free of Charge
        public bool FreeOfCharge { get; set; }
        // True if payment policy is not from parking lot's payment policies list  
        public bool CustomPaymentPolicy { get; set; }
        // Maximum Extensions
        public int MaxExtensions { get; set; }
    }
}
