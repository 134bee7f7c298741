/*
 * The local pin store. Generic update, bulk insert and delete-all work on any entity type and
 * return an int. The shop query filters by facility and category ids, by text, and optionally by
 * BuyWay only.
 */
using PelvoLin.Core.Data.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface ILocalDbService
    {
        Task InitDatabase();
        Task<int> UpdateAsync<T>(T entity);
        Task<int> InsertAllAsync<T>(IEnumerable<T> entities);
        Task<int> DeleteAllAsync<T>();
        Task<IEnumerable<ShopPinEntity>> GetallShopsAsync(IEnumerable<int?> facilities, IEnumerable<int?> categories, string searchText = "", bool onlyBuyway = false);
        Task<ShopPinEntity> GetShopPinEntity(string id);
        Task DeleteAllNicosiaParkings();
    }
}
