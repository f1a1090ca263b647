using System;
using System.IO;
using ObleNor.Models;
using SQLite;

namespace ObleNor.Services
{
    /// <summary>
    /// The local database, in the app's data folder, with the favourites table.
    /// </summary>
    public class WELRILIODatabase
    {
        public SQLiteAsyncConnection Connection { get; }

        public WELRILIODatabase()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Directory.CreateDirectory(folder);
            Connection = new SQLiteAsyncConnection(Path.Combine(folder, "WELRILIO.db3"));
            Connection.CreateTableAsync<Favorito>().Wait();
        }
    }
}
