/*
 * A distinct ShopPinEntity type that adds no members of its own.
 */
namespace PelvoLin.Core.Data.Models.LocalDbModels
{
    public class BuywayShopPinEntity : ShopPinEntity
    {
    }
}
