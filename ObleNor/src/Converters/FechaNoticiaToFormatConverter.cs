/*
 * Writes a news date as dd/MM/yyyy in the invariant culture, so the slashes stay fixed whatever
 * the device language. Other values fall back to ToString, and null stays null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class FechaNoticiaToFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime fecha ? fecha.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
