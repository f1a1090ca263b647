// Stands in for Java.Util.Locale (Mono.Android): the device's default locale.
using System.Globalization;

namespace Java.Util
{
    public class Locale
    {
        /// <summary>
        /// The language is kept exactly as given, whereas Java's Locale lowercases it.
        /// </summary>
        public Locale(string language)
        {
            Language = language;
        }

        public static Locale Default { get; set; } = new Locale(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

        public string Language { get; }

        public override string ToString()
        {
            return Language;
        }
    }
}
