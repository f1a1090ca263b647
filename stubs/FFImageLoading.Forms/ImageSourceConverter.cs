// Stand-in for FFImageLoading.Forms.ImageSourceConverter (Xamarin.FFImageLoading.Forms package, which
// no feed serves): turns a file name or URL into an ImageSource by handing it to Xamarin.Forms' own
// ImageSourceConverter (which is sealed, so it cannot be derived from).
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class ImageSourceConverter : TypeConverter
    {
        readonly Xamarin.Forms.ImageSourceConverter formsConverter = new Xamarin.Forms.ImageSourceConverter();

        public override object ConvertFromInvariantString(string value)
        {
            return formsConverter.ConvertFromInvariantString(value);
        }
    }
}
