/*
 * A photo as a thumbnail and an enlarged version. The empty subclasses give each gallery its own
 * data store type in the container.
 */
namespace ObleNor.Models
{
    public class FotoColeccion
    {
        public string Foto { get; set; }
        public string FotoAmpliada { get; set; }
    }

    public class FotoColeccionDisenador : FotoColeccion
    {
    }

    public class FotoColeccionStreetStyle : FotoColeccion
    {
    }

    public class FotoColeccionEdicionesAnteriores : FotoColeccion
    {
    }
}
