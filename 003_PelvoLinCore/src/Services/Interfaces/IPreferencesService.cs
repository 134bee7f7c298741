/*
 * App content, plus two pin timestamps: the server's, and the local copy's, which is nullable.
 */
using PelvoLin.Core.Data.Models;
using System;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface IPreferencesService
    {
        AppContent GetAppContent();
        DateTime ShopPinsLastUpdated();
        void SetLocalShopPinsLastUpdated(DateTime time);
        DateTime? GetLocalShopPinsLastUpdated();
    }
}
