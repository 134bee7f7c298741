/*
 * Wraps one sqlite-net async connection to the app's database file, with generic insert, update
 * and delete calls plus shop-pin queries. InitDatabase has to run before the other calls so both
 * pin tables exist. Standard and Buyway pins live in separate tables. The queries load whole
 * tables into memory and filter in C#, and BuywayShopPinEntity rows can join ShopPinEntity lists
 * because that type derives from it.
 */
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Data.Models.LocalDbModels;
using PelvoLin.Core.Helpers;
using PelvoLin.Core.Services.Interfaces;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services
{
    public class LocalDbService : ILocalDbService
    {
        private readonly SQLiteAsyncConnection _database; 

        public LocalDbService()
        {
            _database = new SQLiteAsyncConnection(AppSettings.DatabasePath);
        }

        public async Task InitDatabase()
        {
            await _database.CreateTableAsync<ShopPinEntity>();
            await _database.CreateTableAsync<BuywayShopPinEntity>();
        }
        
        public async Task<int> InsertAsync<T>(T entity)
        => await _database.InsertAsync(entity);
        public async Task<int> UpdateAsync<T>(T entity)
        => await _database.UpdateAsync(entity);
        public async Task<int> InsertAllAsync<T>(IEnumerable<T> entities)
        => await _database.InsertAllAsync(entities);

        public async Task<int> DeleteAsync<T>(T entity)
        => await _database.DeleteAsync(entity);

        public async Task<int> DeleteAllAsync<T>()
        => await _database.DeleteAllAsync<T>();

        /// <summary>
        /// Merges both tables, then keeps an entity only if it passes every filter. A null or empty
        /// facilities or categories list turns that filter off. Example: categories {3} and
        /// facilities {1} keep a pin with CategoryId 3 and Facilities "1,12".
        /// </summary>
        public async Task<IEnumerable<ShopPinEntity>> GetallShopsAsync(IEnumerable<int?> facilities, IEnumerable<int?> categories, string searchText = "", bool onlyBuyway = false)
        {
            var entities = await _database.Table<ShopPinEntity>().ToListAsync();
            var buywayEntities = await _database.Table<BuywayShopPinEntity>().ToListAsync();
            entities.AddRange(buywayEntities);
            var applyCategoryFilter = categories?.Any() ?? false;
            var applyFacilityFilter = facilities?.Any() ?? false;

            var filteredEntities = new List<ShopPinEntity>();
            
            foreach (var entity in entities)
            {
                // When onlyBuyway is true, only entities whose IsBuyway is true pass; when false,
                // nothing is filtered on it.
                var onlyBuywayExpr = onlyBuyway ? onlyBuyway == entity.IsBuyway : true;
                var isCategoryEqual = applyCategoryFilter ? categories.Any(x => x == entity.CategoryId): true;
                // Facilities is a comma-separated id list such as "1,12"; an id matches a whole entry.
                var isFacilitiesEqual = applyFacilityFilter ? facilities.Any(x => entity.Facilities.Split(',').Contains(x.ToString())) : true;
                if (isCategoryEqual && isFacilitiesEqual && onlyBuywayExpr && _keywordSearch(entity, searchText))
                {
                    filteredEntities.Add(entity);
                }
            }

            return filteredEntities;

        }
        
        /// <summary>
        /// The id's tag decides which table is read; First throws InvalidOperationException when no
        /// row in that table has the id.
        /// </summary>
        public async Task<ShopPinEntity> GetShopPinEntity(string id)
        {
            IEnumerable<ShopPinEntity> entities;
            var type = ShopEntityHelper.GetTypeFromTag(id);
            if (type == Core.Enums.PinTypeEnum.BuyWay)
            {
                entities = await _database.Table<BuywayShopPinEntity>().ToListAsync();
            }
            else
            {
                entities = await _database.Table<ShopPinEntity>().ToListAsync();
            }
            return entities.Where(x => x.ShopId == id).First();
        }

        /// <summary>
        /// Reads only the standard pin table; Max over an empty table throws
        /// InvalidOperationException instead of returning a default.
        /// </summary>
        public async Task<DateTime> GetAllShopsAsyncLatestUpdated()
        {
            var allShops = await _database.Table<ShopPinEntity>().ToListAsync();
            return allShops.Max(x => x.UpdateAt);
        }

        public async Task DeleteAllNicosiaParkings()
        {
            var allShops = await _database.Table<ShopPinEntity>().ToListAsync();
            // Issues one delete per sensor-parking row concurrently and completes once all of them
            // have finished.
            await Task.WhenAll(allShops.Where(x => x.IsSensorParking).Select(x => _database.DeleteAsync(x)));
        }

        /// <summary>
        /// A blank search matches every entity; otherwise the text must appear, ignoring case, in
        /// one of the two address fields or the two title fields.
        /// </summary>
        private bool _keywordSearch(ShopPinEntity entity, string searchText)
        {
            return (string.IsNullOrWhiteSpace(searchText) ||
               entity.AddressEn.Contains(searchText, StringComparison.OrdinalIgnoreCase) ||
               entity.AddressEl.Contains(searchText, StringComparison.OrdinalIgnoreCase) ||
               entity.ShopTitleEn.Contains(searchText, StringComparison.OrdinalIgnoreCase) ||
               entity.ShopTitleEl.Contains(searchText, StringComparison.OrdinalIgnoreCase));
        }
    }


}
