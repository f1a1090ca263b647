/*
 * An advert: its image and the address it links to.
 */
namespace ObleNor.Models
{
    public class Anuncio
    {
        public string Imagen { get; set; }
        public string UrlEnlace { get; set; }
    }
}
