/*
 * A menu entry: which option it is, as a MenuItemType, and the title shown for it.
 */
namespace ObleNor.Models
{
    public enum MenuItemType
    {
        Disenadores,
        Calendario,
        LiveStream,
        StreetStyle,
        Noticias,
        Favoritos,
        EdicionesAnteriores,
        Configuracion,
        SinConexion
    }

    public class MenuOptionItem
    {
        public MenuItemType Id { get; set; }
        public string Title { get; set; }
    }
}
