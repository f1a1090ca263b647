/*
 * Negates a bound bool. Any value that is not a bool, null included, counts as false and so gives
 * true. It only converts one way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class BoolInvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
