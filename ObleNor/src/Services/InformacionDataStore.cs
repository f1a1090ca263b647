using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.InformacionDataStore))]
namespace ObleNor.Services
{
    /// <summary>
    /// Fetches one event information record for the current app language: the language fills the
    /// information URL, the JSON is cleaned with the single-item helper and deserialized on a pool
    /// thread. The id argument is not used, and any failure returns null.
    /// </summary>
    internal class InformacionDataStore : DataStoreRemote, IDataStore<Informacion>
    {
        public InformacionDataStore()
        { }
        public async Task<Informacion> GetItemAsync(long id)
        {
            var jsonString = string.Empty;
            try
            {
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryInformacion,
                    Settings.Current.Language));
                // Uses JsonItemClean, the single-item cleaner, matching the one Informacion object
                // deserialized here.
                return await Task.Run(() => JsonConvert.DeserializeObject<Informacion>(Functions.JsonItemClean(jsonString)));
            }
            catch
            {
                return null;
            }
        }

        public Task<IEnumerable<Informacion>> GetItemsAsync(bool forceRefresh = false)
        {
            return null;
        }
    }
}
