/*
 * Keeps the user's favourite designers in the local database through the connection taken from
 * App.Database, inserting and deleting through the base repository and reading the whole table for
 * lookups. Every method catches all exceptions: the list read then gives null and the others give
 * false.
 */
using ObleNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.FavoritosRepositoryService))]
namespace ObleNor.Services
{
    internal class FavoritosRepositoryService : RepositoryService<Favorito>, IFavoritosRepositoryService
    {
        public FavoritosRepositoryService()
        {
            // The connection comes from App.Database at construction, so the database must already
            // be set up when this service is first resolved.
            Connection = App.Database.Connection;
        }
        public IList<Favorito> GetFavoritos()
        {
            try
            {
                // .Result blocks the calling thread until the async table read completes.
                return Connection.Table<Favorito>().ToListAsync().Result;

            }
            catch
            {
                return null;
            }
        }

        public async Task<bool> AddFavorito(Favorito favorito)
        {
            try
            {
                // Success means exactly one row was affected; any other count returned by
                // InsertAsync gives false.
                return await base.InsertAsync(favorito) == 1;

            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> RemoveFavorito(long DisenadorID)
        {
            try
            {
                // The whole table is loaded and searched in memory; if several rows share the
                // DisenadorID, only the first is deleted per call.
                var myFavorito=Connection.Table<Favorito>().ToListAsync().Result.FirstOrDefault( f=> f.DisenadorID == DisenadorID);
                return myFavorito != null && await base.DeleteAsync(myFavorito) == 1;
            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> IsFavorito(long ID)
        {
            try
            {
                // The table is read with a blocking .Result and scanned for a matching
                // DisenadorID; true only if one exists.
                return Connection.Table<Favorito>().ToListAsync().Result.FirstOrDefault( f=>f.DisenadorID==ID) !=null;
            }
            catch
            {
                return false;
            }
        }
    }
}
