/*
 * Fetches a designer's collection photos by putting the given identifier into the URL template
 * from settings, downloading the JSON, cleaning it with a shared helper and deserializing it on a
 * pool thread. Any download or parse error returns null, and the plain IDataStore members return
 * null.
 */
using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.FotoColeccionDataStore))]
namespace ObleNor.Services
{
    class FotoColeccionDataStore : DataStoreRemote, IDataStoreWCExtended<FotoColeccionDisenador>
    {
        public Task<FotoColeccionDisenador> GetItemAsync(long id)
        {
            return null;
        }

        public Task<IEnumerable<FotoColeccionDisenador>> GetItemsAsync(bool forceRefresh = false)
        {
            return null;
        }

        public async Task<IEnumerable<FotoColeccionDisenador>> GetItemsByWCIdentiferAsync(string identificadorWebCenter)
        {
            var jsonString = string.Empty;
            try
            {
                // The identifier is the only format argument, so it fills placeholder {0} of
                // URLQueryColeccionDisenador.
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryColeccionDisenador, identificadorWebCenter));
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<FotoColeccionDisenador>>(Functions.JsonClean(jsonString)));
            }
            catch
            {
                return null;
            }
        }
    }
}
