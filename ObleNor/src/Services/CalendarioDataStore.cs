/*
 * Fetches the calendar events for the current language through the DataStoreRemote client and
 * deserializes them into Evento objects; the language is read from Settings on each call.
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
    class CalendarioDataStore : DataStoreRemote, IDataStore<Evento>
    {
        public CalendarioDataStore() : base() { }

        public Task<Evento> GetItemAsync(long id) => null;

        public async Task<IEnumerable<Evento>> GetItemsAsync(bool forceRefresh = false)
        {
            string jsonString = string.Empty;

            try
            {
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryCalendario, Settings.Current.Language));
                // Deserialization runs on the thread pool, and any failure returns null instead of
                // throwing.
                return await Task.Run(() => JsonConvert.DeserializeObject<IEnumerable<Evento>>(Functions.JsonClean(jsonString)));
            }
            catch { return null; }
        }
    }
}
