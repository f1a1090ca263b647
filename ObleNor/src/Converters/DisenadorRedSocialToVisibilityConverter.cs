/*
 * Gives true, so the link shows, only when the value is a RedSocialType other than None. Null and
 * values of other types give false.
 */
using System;
using System.Globalization;
using ObleNor.Models;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class DisenadorRedSocialToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is RedSocialType tipo && tipo != RedSocialType.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
