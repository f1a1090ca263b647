/*
 * Returns a newly built, hard-coded Informacion record with dates, season and location text on
 * every GetItemAsync call, whatever id is passed; the list method returns null.
 */
using ObleNor.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.MockInformacionDataStore))]
namespace ObleNor.Services
{
    internal class MockInformacionDataStore : IDataStore<Informacion>
    {
        private List<Anuncio> items;
        public MockInformacionDataStore()
        { }
        public async Task<Informacion> GetItemAsync(long id)
        {
            return await Task.FromResult(new Informacion
            {
                Fechas = "del 24 al 29 de mayo",
                Temporada = "otoño invierno 2019",
                Ubicacion = "feria de madrid"
            });
        }
        public Task<IEnumerable<Informacion>> GetItemsAsync(bool forceRefresh = false)
        {
            return null;
        }
    }
}
