/*
 * Provides two fixed advertisements, each an image file name plus a link URL, built in the
 * constructor and returned as one shared list by GetItemsAsync; lookup by id returns null.
 */
using ObleNor.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.MockAnunciosDataStore))]
namespace ObleNor.Services
{
    internal class MockAnunciosDataStore : IDataStore<Anuncio>
    {
        List<Anuncio> items;

        public MockAnunciosDataStore()
        {
            Anuncio item1= new Anuncio { Imagen = "a1.png", UrlEnlace="http://www.google.es" };
            Anuncio item2 = new Anuncio { Imagen = "a2.png", UrlEnlace = "http://www.bing.com" };
            List<Anuncio> _items = new List<Anuncio>();
            _items.Add(item1);
            _items.Add(item2);
            items = new List<Anuncio>();
            foreach (var item in _items)
            {
                items.Add(item);
            }
        }

        public Task<Anuncio> GetItemAsync(long id)
        {
            return null;
        }

        public async Task<IEnumerable<Anuncio>> GetItemsAsync(bool forceRefresh = false)
        {
            // Task.FromResult wraps the existing list, so every call receives the same instance.
            return await Task.FromResult(items);
        }
    }
}
