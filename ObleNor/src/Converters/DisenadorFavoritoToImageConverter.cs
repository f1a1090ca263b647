using System;
using System.Globalization;
using ObleNor.Base;
using ObleNor.Services;
using Xamarin.Forms;

namespace ObleNor.Converters
{
    /// <summary>
    /// Turns a designer ID into the favourite star, asking the favourites repository (whose
    /// lookup completes synchronously). ID 0 is a blank padding tile and gets no image.
    /// </summary>
    public class DisenadorFavoritoToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long id = value is long l ? l : value is int i ? i : 0;
            if (id == 0)
            {
                return null;
            }

            bool isFavorito = LocatorBase.Resolve<IFavoritosRepositoryService>().IsFavorito(id).Result;
            return new FavoritoToImageConverter().Convert(isFavorito, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
