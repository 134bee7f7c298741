/*
 * Three kinds of map pin, numbered 0 to 2 in declaration order.
 */
namespace PelvoLin.Core.Enums
{
    public enum PinTypeEnum
    {
        DorvaTec,
        BuyWay,
        ParkingSensor
    }
}
