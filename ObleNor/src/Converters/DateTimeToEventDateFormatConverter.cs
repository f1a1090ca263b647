using System;
using System.Globalization;
using ObleNor.Resources;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    /// <summary>
    /// Formats a calendar group date as a day label in the app's language, e.g.
    /// "Martes, 2 de julio" or "Tuesday, 2 July".
    /// </summary>
    public class DateTimeToEventDateFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
            {
                return value?.ToString();
            }

            CultureInfo appCulture = AppResources.Culture ?? CultureInfo.CurrentUICulture;
            string format = appCulture.TwoLetterISOLanguageName == "es" ? "dddd, d 'de' MMMM" : "dddd, d MMMM";
            string text = date.ToString(format, appCulture);
            return text.Length == 0 ? text : char.ToUpper(text[0], appCulture) + text.Substring(1);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
