using System;
using System.Globalization;
using ObleNor.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.MarkupExtensions
{
    /// <summary>
    /// Looks up a string of AppResources in the app's culture; gives back the key itself when it
    /// is missing. The service provider is not used, so code may pass null.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return string.Empty;
            }

            CultureInfo culture = AppResources.Culture ?? CultureInfo.CurrentUICulture;
            return AppResources.ResourceManager.GetString(Text, culture) ?? Text;
        }
    }
}
