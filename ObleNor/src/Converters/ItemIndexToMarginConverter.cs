using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    /// <summary>
    /// Gives the margin of a two-column grid cell from its 1-based index: odd indexes are the left
    /// column, even ones the right column, so the outer edges get the wider gap.
    /// </summary>
    public class ItemIndexToMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int index))
            {
                return new Thickness(5);
            }

            return index % 2 == 1 ? new Thickness(10, 5, 5, 5) : new Thickness(5, 5, 10, 5);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
