/*
 * Maps the favourite flag to one of two bundled star images. Anything but true, null included,
 * gets the not-favourite image. DisenadorFavoritoToImageConverter reuses this mapping.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class FavoritoToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isFavorito = value is bool b && b;
            return ImageSource.FromFile(isFavorito ? "favoritosi.png" : "favoritono.png");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
