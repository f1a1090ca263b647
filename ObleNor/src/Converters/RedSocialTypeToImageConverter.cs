/*
 * Picks the bundled icon for a designer's social network link: Twiter, Facebook or Instagram.
 * None, values of other types and null all give null, so no image shows.
 * DisenadorRedSocialToVisibilityConverter hides the same cases.
 */
using System;
using System.Globalization;
using ObleNor.Models;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    public class RedSocialTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not a RedSocialType become None, which the default branch turns into
            // null.
            switch (value is RedSocialType tipo ? tipo : RedSocialType.None)
            {
                case RedSocialType.Twiter:
                    return ImageSource.FromFile("twitter.png");
                case RedSocialType.Facebook:
                    return ImageSource.FromFile("fb.png");
                case RedSocialType.Instagram:
                    return ImageSource.FromFile("instagram.png");
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
