/*
 * A calendar day of one section, with its appointments.
 */
using System;
using System.Collections.Generic;

namespace ObleNor.Models
{
    public class Evento
    {
        public DateTime Fecha { get; set; }
        public string Seccion { get; set; }
        public List<Cita> Citas { get; set; }
    }
}
