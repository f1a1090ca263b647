/*
 * Loads news in the current app language: the list call downloads every item, cleans the JSON and
 * strips HTML tags before deserializing, while the single-item call formats the news id into the
 * URL and wraps the download with a cancellation token. Parsing runs on a pool thread, and any
 * failure, cancellation included, yields null.
 */
using ObleNor.Config;
using ObleNor.Extensions;
using ObleNor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;



[assembly: Dependency(typeof(ObleNor.Services.NoticiasDataStore))]

namespace ObleNor.Services
{
    internal class NoticiasDataStore: DataStoreRemote, IDataStore<Noticia>
    {
        public NoticiasDataStore()
        { }

        public async Task<Noticia> GetItemAsync(long id)
        {
            var jsonString = string.Empty;
            try
            {
                // String.Format places the id at {0} and the language at {1}; the download goes
                // through the CancelAfter extension with the shared CancellationTokenSource's
                // token.
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryNoticia, 
                    id, 
                    Settings.Current.Language))
                    .CancelAfter(CancellationTokenSource.Token);
                return await Task.Run(() => JsonConvert.DeserializeObject<Noticia>(Functions.JsonItemClean(jsonString)));
            }
            catch
            {
                return null;
            }
        }

        public async Task<IEnumerable<Noticia>> GetItemsAsync(bool forceRefresh = false)
        {
            var jsonString = string.Empty;
            try
            {
                jsonString = await Client.GetStringAsync(string.Format(Settings.Current.URLQueryNoticias, 
                    Settings.Current.Language));
                // JsonClean runs first, then CleanHTMLTags on its output, then deserialization;
                // the single-item path skips tag stripping.
                return await Task.Run(()=> JsonConvert.DeserializeObject<IEnumerable<Noticia>>(Functions.CleanHTMLTags(Functions.JsonClean(jsonString))));
            }
            catch
            {
                return null;
            }            
        }
    }
}
