/*
 * Loads designers from the remote service in three ways: the full list for the current language,
 * one designer's detail by id and language, and the list for a section. Each call formats a URL
 * from Settings and deserializes the reply on the thread pool. Any failure returns null.
 */
using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObleNor.Services
{
    class DisenadoresDataStore : DataStoreRemote, IDataStoreExtended<Disenador>
    {
        public DisenadoresDataStore() : base() { }

        public async Task<Disenador> GetItemAsync(long id)
        {
            string jsonString = string.Empty;

            try
            {
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryDetalleDisenador, id.ToString(), Settings.Current.Language));
                // A single object is expected here, so the reply goes through JsonItemClean rather
                // than JsonClean, which the list methods use.
                return await Task.Run(() => JsonConvert.DeserializeObject<Disenador>(Functions.JsonItemClean(jsonString)));
            }
            catch { return null; }
        }

        public async Task<IEnumerable<Disenador>> GetItemsAsync(bool forceRefresh = false)
        {
            string jsonString = string.Empty;

            try
            {
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryDisenadoresIdioma, Settings.Current.Language));
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<Disenador>>(Functions.JsonClean(jsonString)));
            }
            catch { return null; }
        }

        public async Task<IEnumerable<Disenador>> GetItemsBySectionAsync(string seccion)
        {
            string jsonString = string.Empty;

            try
            {
                // Only the section is formatted into this URL; the current language is not added.
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryDisenadoresSeccion, seccion));
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<Disenador>>(Functions.JsonClean(jsonString)));
            }
            catch { return null; }
        }
    }
}
