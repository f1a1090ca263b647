/*
 * A designer as the service sends it. It has up to three social network links, each an address
 * paired by its number with a RedSocialType, plus the list of the designer's shows.
 */
using System.Collections.Generic;

namespace ObleNor.Models
{
    public class Disenador
    {
        public long ID { get; set; }
        public string Nombre { get; set; }
        public string Apellidos { get; set; }
        public string Descripcion { get; set; }
        public string Seccion { get; set; }
        public string Boceto { get; set; }
        public string Portada { get; set; }
        public string UrlVideo { get; set; }
        public string UrlGaleriaImagenes { get; set; }
        public string UrlRedSocial1 { get; set; }
        public string UrlRedSocial2 { get; set; }
        public string UrlRedSocial3 { get; set; }
        /// <summary>
        /// None marks an unused slot, which the visibility converter hides.
        /// </summary>
        public RedSocialType TipoRedSocial1 { get; set; }
        public RedSocialType TipoRedSocial2 { get; set; }
        public RedSocialType TipoRedSocial3 { get; set; }
        public string Contacto { get; set; }
        public string ContactoCompradores { get; set; }
        public string IdentificadorWebCenter { get; set; }
        public List<CitaDisenador> Citas { get; set; }
    }
}
