/*
 * Provides two hard-coded news items through IDataStore. They are built once in the constructor
 * and read from the items field by both query methods, whose results come back in
 * already-completed tasks.
 */
using ObleNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObleNor.Services.Mock
{
    class MockNoticiasDataStore : IDataStore<Noticia>
    {

        List<Noticia> items;
        public MockNoticiasDataStore()
        {
            // Neither item sets ID, so both keep Noticia's default. If that default is the same
            // for both, GetItemAsync for that value returns m1, the first one added.
            Noticia m1 = new Noticia()
            {
                Titular = "Las costuras femeninas de la moda de España se prorroga hasta el 28 de abril",
                Fecha = new DateTime(2019, 02,05),
                Contenido = "BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA ...",
                Foto = "n1.png"
            };

            Noticia m2 = new Noticia()
            {
                Titular = "Lucía Gómez Vidal, galardonada en los Premios Nacionales de la Moda 2018, por su apoyo a la promoción de la industria de la Moda",
                Fecha = new DateTime(2019, 02, 04),
                Contenido = "BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA BLA ...",
                Foto = "n2.png"
            };

            var items = new List<Noticia>();
            items.Add(m1);
            items.Add(m2);

            // The local list is only a staging step. The insertion order, m1 then m2, is the order
            // in which GetItemsAsync returns the items.
            this.items = new List<Noticia>();
            foreach (var item in items)
            {
                this.items.Add(item);
            }

        }
        public async Task<Noticia> GetItemAsync(long id)
        {
            return await Task.FromResult(items.FirstOrDefault(s => s.ID == id));
        }

        public async Task<IEnumerable<Noticia>> GetItemsAsync(bool forceRefresh = false)
        {
            return await Task.FromResult(items);
        }
    }
}
