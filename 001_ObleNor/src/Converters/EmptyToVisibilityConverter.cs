using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    /// <summary>
    /// Bound to an "is empty" flag: the list is visible when there is something to show.
    /// </summary>
    public class EmptyToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool isEmpty && isEmpty);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
