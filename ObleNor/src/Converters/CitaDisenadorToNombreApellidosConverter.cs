/*
 * Joins an appointment's first name and surnames with one space and trims the ends, so a missing
 * part leaves no stray space. Anything that is not a Cita gives null.
 */
using System;
using System.Globalization;
using ObleNor.Models;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class CitaDisenadorToNombreApellidosConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Cita cita))
            {
                return null;
            }

            return $"{cita.Nombre} {cita.Apellidos}".Trim();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
