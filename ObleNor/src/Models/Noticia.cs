/*
 * A news item with its headline, date, body text and photo.
 */
using System;

namespace ObleNor.Models
{
    public class Noticia
    {
        public long ID { get; set; }
        public string Titular { get; set; }
        public DateTime Fecha { get; set; }
        public string Contenido { get; set; }
        public string Foto { get; set; }
    }
}
