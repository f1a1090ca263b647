using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    /// <summary>
    /// Replaces &lt;br&gt; tags (any case, with or without a slash) and "\r\n" with "\n". Returns a
    /// FormattedString when bound to Label.FormattedText, otherwise the plain string.
    /// </summary>
    public class LineBreakToNewLineConverter : IValueConverter
    {
        static readonly Regex LineBreak = new Regex(@"<br\s*/?>|\r\n", RegexOptions.IgnoreCase);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string text = LineBreak.Replace(value.ToString(), "\n");

            if (targetType == typeof(FormattedString))
            {
                var formatted = new FormattedString();
                formatted.Spans.Add(new Span { Text = text });
                return formatted;
            }

            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
