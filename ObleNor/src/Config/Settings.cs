using Xamarin.Forms;

namespace ObleNor.Config
{
    /// <summary>
    /// The service addresses and the user's language choice. The addresses point at the service
    /// on this machine; the language choice is kept in the application properties across starts.
    /// </summary>
    public class Settings
    {
        public static Settings Current { get; } = new Settings();

        public string URLMBFWService => "http://127.0.0.1:5088/";

        public int RequestTimeout => 20000;

        public string URLQueryAnunciosIdioma => "api/anuncios?idioma={0}";
        public string URLQueryCalendario => "api/calendario?idioma={0}";
        public string URLQueryDisenadoresIdioma => "api/disenadores?idioma={0}";
        public string URLQueryDetalleDisenador => "api/disenadores/{0}?idioma={1}";
        public string URLQueryDisenadoresSeccion => "api/disenadores/seccion?nombre={0}";
        public string URLQueryColeccionDisenador => "api/coleccion/{0}";
        public string URLQueryEdicionesAnteriores => "api/edicionesanteriores";
        public string URLQueryStreetStyle => "api/streetstyle";
        public string URLQueryInformacion => "api/informacion?idioma={0}";
        public string URLQueryNoticias => "api/noticias?idioma={0}";
        public string URLQueryNoticia => "api/noticias/{0}?idioma={1}";

        public bool IsNotSpanish
        {
            get
            {
                return Application.Current != null
                    && Application.Current.Properties.TryGetValue(nameof(IsNotSpanish), out object value)
                    && (bool)value;
            }
            set
            {
                Application.Current.Properties[nameof(IsNotSpanish)] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// The language every query sends, from the language choice.
        /// </summary>
        public string Language => IsNotSpanish ? "en" : "es";
    }
}
