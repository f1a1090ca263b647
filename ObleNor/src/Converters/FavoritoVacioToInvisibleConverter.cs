using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    /// <summary>
    /// Hides the parts of a favourites cell that is only padding (ID 0).
    /// </summary>
    public class FavoritoVacioToInvisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long id = value is long l ? l : value is int i ? i : 0;
            return id != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
