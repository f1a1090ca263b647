// Stands in for the Android halves of Xamarin.FFImageLoading.Forms and CarouselView.FormsPlugin:
// their renderers' Init; nothing is rendered natively here.
namespace FFImageLoading.Forms.Droid
{
    public class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace CarouselView.FormsPlugin.Android
{
    public class CarouselViewRenderer
    {
        public static void Init()
        {
        }
    }
}
