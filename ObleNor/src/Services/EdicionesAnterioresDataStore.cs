/*
 * Downloads the previous-editions photo list as a JSON string from the URL in the current
 * settings, cleans it with a shared helper and deserializes it on a pool thread; any failure while
 * downloading or parsing yields null instead of an exception.
 */
using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.EdicionesAnterioresDataStore))]
namespace ObleNor.Services
{
    class EdicionesAnterioresDataStore: DataStoreRemote, IDataStore<FotoColeccionEdicionesAnteriores>
    {
        public EdicionesAnterioresDataStore()
        { 
        
        }
        public Task<FotoColeccionEdicionesAnteriores> GetItemAsync(long id)
        {
            return null;
        }

        public async Task<IEnumerable<FotoColeccionEdicionesAnteriores>> GetItemsAsync(bool forceRefresh = false)
        {
            var jsonString = string.Empty;
            try
            {
                jsonString = await Client.GetStringAsync(Settings.Current.URLQueryEdicionesAnteriores);
                // Functions.JsonClean runs on the raw text before deserialization, and Task.Run
                // moves the parsing off the awaiting context.
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<FotoColeccionEdicionesAnteriores>>(Functions.JsonClean(jsonString)));
            }
            catch
            {
                return null;
            }
        }
    }
}
