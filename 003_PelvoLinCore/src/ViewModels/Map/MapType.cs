namespace PelvoLin.Core.ViewModels.Map
{
    /// <summary>
    /// Map layers, numbered as the map control's own map types.
    /// </summary>
    public enum MapType
    {
        Street = 0,
        Satellite = 1,
        Terrain = 3
    }
}
