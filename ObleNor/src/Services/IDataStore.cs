/*
 * Async read contracts for typed stores: one item by long id or all items, plus two extensions
 * that filter by a section string or an identifier string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObleNor.Services
{
    public interface IDataStore<T>
    {
        Task<T> GetItemAsync(long id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }

    public interface IDataStoreExtended<T> : IDataStore<T>
    {
        Task<IEnumerable<T>> GetItemsBySectionAsync(string seccion);
    }

    public interface IDataStoreWCExtended<T> : IDataStore<T>
    {
        Task<IEnumerable<T>> GetItemsByWCIdentiferAsync(string identificadorWebCenter);
    }
}
