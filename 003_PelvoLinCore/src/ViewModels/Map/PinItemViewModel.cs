/*
 * Plain data for one map pin, with double coordinates and the same three flags as
 * PinInfoWindowViewModel, without change notification.
 */
namespace PelvoLin.Core.ViewModels.Map
{
    public class PinItemViewModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public double Lat { get; set; }
        public double Long { get; set; }
        public string PinImage { get; set; }
        public bool IsFree { get; set; }
        public bool IsSensorParking { get; set; }
        public bool IsBuyWay { get; set; }
    }
}
