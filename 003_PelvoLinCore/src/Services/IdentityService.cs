/*
 * Stores the signed-in user's Identity as JSON through the persistence service and reads it back.
 * SetIdentity and UpdateIdentity both serialize and save. The Identity getter re-reads and
 * deserializes the stored text on every access, keeping the last good result in a field. Clear
 * removes both the stored text and that field.
 */
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Persistence;
using PelvoLin.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace PelvoLin.Core.Services
{
    internal class IdentityService: IIdentityService
    {
        private readonly IPersistenceService _persistence;
        private Identity _identity;

        public IdentityService(IPersistenceService persistence)
        {
            _persistence = persistence;
        }

        public Identity Identity
        {
            get
            {
                var data = _persistence.GetValue(PersistenceKeys.UserIdentity, string.Empty);
                // If the stored text is empty or fails to deserialize, the getter returns whatever
                // an earlier read cached, which is null after Clear or before any successful read.
                if (!string.IsNullOrEmpty(data))
                {
                    try
                    {
                        _identity = JsonConvert.DeserializeObject<Identity>(data);
                    }
                    catch
                    {
                        // ignored
                    }
                }
                return _identity;
            }
        }
        
        public void Clear()
        {
            // Removes the stored value and the cached one, so the getter returns null until the next sign-in.
            _persistence.ClearValue(PersistenceKeys.UserIdentity);        
            _identity = null;
        }

        public void SetIdentity(Identity identity)
        {
            var json = JsonConvert.SerializeObject(identity);
            // Only the stored JSON changes here; the cached field is refreshed on the next
            // Identity read.
            _persistence.SetValue<string>(PersistenceKeys.UserIdentity, json);
        }

        public void UpdateIdentity(Identity identity)
        {
            SetIdentity(identity);
        }
    }
}
