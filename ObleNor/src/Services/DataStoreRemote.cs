/*
 * Base class for the data stores. Its constructor gives each instance its own HttpClient, with the
 * configured timeout, base address and a JSON Accept header, plus a cancellation source.
 */
using ObleNor.Config;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;

namespace ObleNor.Services
{
    class DataStoreRemote
    {
        CancellationTokenSource cts;
        HttpClient client;

        public CancellationTokenSource CancellationTokenSource => cts;

        public HttpClient Client => client;

        protected DataStoreRemote()
        {
            client = new HttpClient();
            client.Timeout = TimeSpan.FromMilliseconds(Settings.Current.RequestTimeout);
            client.BaseAddress = new Uri(Settings.Current.URLMBFWService);

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            // This countdown starts at construction and uses the same millisecond value as the
            // client timeout.
            cts = new CancellationTokenSource(Settings.Current.RequestTimeout);
        }
    }
}
