/*
 * Contract for favourites storage: a synchronous list read, and async add, remove and membership
 * checks, each giving a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObleNor.Models;

namespace ObleNor.Services
{
    public interface IFavoritosRepositoryService
    {
        IList<Favorito> GetFavoritos();
        Task<bool> AddFavorito(Favorito favorito);
        Task<bool> RemoveFavorito(long DisenadorID);
        Task<bool> IsFavorito(long ID);
    }
}
