/*
 * Builds a designer's full name as first name, a space, then surnames, trimmed so an empty part
 * leaves no leading or trailing space. Values that are not a Disenador, null included, give null.
 */
using System;
using System.Globalization;
using ObleNor.Models;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class DisenadorNombreCompletoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Disenador disenador))
            {
                return null;
            }

            return $"{disenador.Nombre} {disenador.Apellidos}".Trim();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
