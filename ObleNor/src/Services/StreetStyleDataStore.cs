/*
 * Downloads the street-style photo list as JSON from the fixed URL in settings, cleans it with the
 * shared helper and deserializes it on a pool thread; download or parse failures return null. No
 * language or other argument enters the URL, and lookup by id returns null.
 */
using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.StreetStyleDataStore))]
namespace ObleNor.Services
{
    class StreetStyleDataStore : DataStoreRemote, IDataStore<FotoColeccionStreetStyle>
    {

        public StreetStyleDataStore()
        { }
        public Task<FotoColeccionStreetStyle> GetItemAsync(long id)
        {
            return null;
        }

        public async Task<IEnumerable<FotoColeccionStreetStyle>> GetItemsAsync(bool forceRefresh = false)
        {
            var jsonString = string.Empty;
            try
            {
                jsonString = await Client.GetStringAsync(Settings.Current.URLQueryStreetStyle);
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<FotoColeccionStreetStyle>>(Functions.JsonClean(jsonString)));
            }
            catch
            {
                return null;
            }
        }
    }
}
