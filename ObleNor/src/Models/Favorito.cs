using SQLite;

namespace ObleNor.Models
{
    /// <summary>
    /// A favourite designer, kept in the local database.
    /// </summary>
    public class Favorito
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public long DisenadorID { get; set; }
        public string Nombre { get; set; }
        public string Foto { get; set; }
    }
}
