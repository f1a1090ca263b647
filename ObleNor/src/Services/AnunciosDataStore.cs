/*
 * Fetches the ads for the current language from the remote service and deserializes the JSON reply
 * into Anuncio objects, using the HTTP client built by DataStoreRemote.
 */
using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObleNor.Services
{
    class AnunciosDataStore : DataStoreRemote, IDataStore<Anuncio>
    {
        public AnunciosDataStore() : base() { }

        public Task<Anuncio> GetItemAsync(long id) => null;

        public async Task<IEnumerable<Anuncio>> GetItemsAsync(bool forceRefresh = false)
        {
            string jsonString = string.Empty;

            try
            {
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryAnunciosIdioma, Settings.Current.Language));
                // Any request, timeout or parse error is caught, so callers get null instead of an
                // exception.
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<Anuncio>>(Functions.JsonClean(jsonString)));
            }
            catch { return null; }
        }
    }
}
