/*
 * Forwards inserts and deletes to an SQLite async connection and returns its tasks; Connection
 * must be assigned before either call.
 */
using System.Threading.Tasks;
using SQLite;

namespace ObleNor.Services
{
    public class RepositoryService<T> where T : new()
    {
        public SQLiteAsyncConnection Connection { get; set; }

        public Task<int> InsertAsync(T item)
        {
            return Connection.InsertAsync(item);
        }

        public Task<int> DeleteAsync(T item)
        {
            return Connection.DeleteAsync(item);
        }
    }
}
