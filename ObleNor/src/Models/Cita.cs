using System;
using Newtonsoft.Json;

namespace ObleNor.Models
{
    /// <summary>
    /// One appointment of the calendar, with the name of its designer when it has one.
    /// </summary>
    public class Cita
    {
        public long ID { get; set; }
        public DateTime Fecha { get; set; }
        public string Hora { get; set; }
        public string Lugar { get; set; }
        public string Titulo { get; set; }
        public long? DisenadorID { get; set; }
        public string Nombre { get; set; }
        public string Apellidos { get; set; }

        [JsonIgnore]
        public Evento Evento { get; set; }
    }
}
