namespace PelvoLin.Core.Enums
{
    /// <summary>
    /// State of a pin's info window. The panel colours NEXT green and END not at all, so a free
    /// sensor is NEXT and a pin without a state is END.
    /// </summary>
    public enum PinStatusEnum
    {
        None,
        Free,
        Occupied,
        END = None,
        NEXT = Free
    }
}
