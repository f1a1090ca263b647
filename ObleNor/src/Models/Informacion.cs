/*
 * The event's general information: its dates, season and place, a footer text, and links to the
 * legal notice, privacy policy and live stream.
 */
namespace ObleNor.Models
{
    public class Informacion
    {
        public string Fechas { get; set; }
        public string Temporada { get; set; }
        public string Ubicacion { get; set; }
        public string InformacionPie { get; set; }
        public string UrlAvisoLegal { get; set; }
        public string UrlPoliticaPrivacidad { get; set; }
        public string UrlLiveStream { get; set; }
    }
}
