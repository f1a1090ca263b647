using System;

namespace ObleNor.Models
{
    /// <summary>
    /// One show of a designer. Hora is a zero-padded 24-hour time, so it sorts as text.
    /// </summary>
    public class CitaDisenador
    {
        public DateTime Fecha { get; set; }
        public string Hora { get; set; }
        public string Lugar { get; set; }
        public string Titulo { get; set; }
    }
}
