using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using ObleNor.Base;
using MellaVo.Apis.Services.DataBase.Daos;
using ObleNor.Helpers;
using ObleNor.Bootstrap;
using ObleNor.Data;
using ObleNor.ViewModels;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadorDetallePage : ViewPageBase
    {
        /// <summary>
        /// Builds one appointment row: time on the left, venue above title on the right. Returns a
        /// ViewCell as object, so it can serve as a DataTemplate load function.
        /// </summary>
        private object LoadDataTemplate()
        {
            // These keys must exist in this page's own Resources; a missing key throws
            // KeyNotFoundException when the template is loaded.
            Color _backgroundColor = (Color)Resources["PageBackgroundColor"];
            Style _timeStyle = (Style)Resources["DisenadorCitaTituloLabelStyle"];
            Style _placeStyle = (Style)Resources["DisenadorCitaLugarLabelStyle"];

            // The Auto first column sizes to the time text and the Star column takes the rest, so
            // times of different widths shift the right side per row.
            var grid = new Grid
            {
                BackgroundColor = _backgroundColor,
                Margin = new Thickness(20, 10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            var hour = new Label
            {
                Style = _timeStyle,
                Margin = new Thickness(0, 0, 10, 0),
            };
            hour.SetBinding(Label.TextProperty, new Binding("Hora"));

            // The title reuses the time style, so title and time look the same.
            var title = new Label
            {
                Style = _timeStyle,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            title.SetBinding(Label.TextProperty, new Binding("Titulo"));

            var place = new Label
            {
                Style = _placeStyle,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };
            place.SetBinding(Label.TextProperty, new Binding("Lugar"));

            var rightGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            // Children.Add takes column then row: the title goes in row 1 and the venue in row 0,
            // which puts the venue above the title.
            rightGrid.Children.Add(title, 0, 1);
            rightGrid.Children.Add(place, 0, 0);

            grid.Children.Add(hour, 0, 0);
            grid.Children.Add(rightGrid, 1, 0);

            return new ViewCell
            {
                View = grid
            };
        }
    }
}
