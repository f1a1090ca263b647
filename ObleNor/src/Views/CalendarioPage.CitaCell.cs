/*
 * Builds the row template for the calendar's appointment list: each cell is a two-column grid with
 * the bound Hora text on the left and, on the right, a nested grid stacking Lugar above Titulo.
 * Styles and the background colour come from FindResource, which the cell factory calls while
 * building each cell.
 */
using ObleNor.Base;
using ObleNor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    public partial class CalendarioPage : ViewPageBase
    {
        private DataTemplate CreateCitaTemplate()
        {
            // DataTemplate calls the factory once per cell it creates, so every cell gets its own
            // controls and bindings.
            return new DataTemplate(CreateCitaCell);
        }

        private object CreateCitaCell()
        {
            var citaGrid = new Grid
            {
                Margin = new Thickness(20d, 5d),
                RowSpacing = 0d,
                BackgroundColor = (Color)FindResource("PageBackgroundColor")
            };
            // Column 0 is fixed at 50 units for the time; column 1 takes all remaining width.
            citaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50d) });
            citaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var horaLabel = new Label();
            horaLabel.SetBinding(Label.TextProperty, "Hora");
            Grid.SetColumn(horaLabel, 0);
            horaLabel.Style = (Style)FindResource("DisenadorCitaTituloLabelStyle");
            horaLabel.Margin = new Thickness(0d, 0d, 10d, 0d);
            horaLabel.HorizontalOptions = LayoutOptions.Start;
            horaLabel.HorizontalTextAlignment = TextAlignment.Start;
            citaGrid.Children.Add(horaLabel);

            var detalleGrid = new Grid
            {
                RowSpacing = Device.RuntimePlatform == Device.iOS ? 2d : 0d
            };
            Grid.SetColumn(detalleGrid, 1);
            // Lugar sits in row 0 (sized to content) and Titulo in row 1 (remaining height), even
            // though Titulo is added first.
            detalleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detalleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var tituloLabel = new Label();
            tituloLabel.SetBinding(Label.TextProperty, "Titulo");
            Grid.SetRow(tituloLabel, 1);
            tituloLabel.Style = (Style)FindResource("DisenadorCitaTituloLabelStyle");
            tituloLabel.HorizontalOptions = LayoutOptions.Start;
            tituloLabel.HorizontalTextAlignment = TextAlignment.Start;
            detalleGrid.Children.Add(tituloLabel);

            var lugarLabel = new Label();
            lugarLabel.SetBinding(Label.TextProperty, "Lugar");
            Grid.SetRow(lugarLabel, 0);
            lugarLabel.Style = (Style)FindResource("DisenadorCitaLugarLabelStyle");
            lugarLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            lugarLabel.HorizontalTextAlignment = TextAlignment.Start;
            detalleGrid.Children.Add(lugarLabel);

            citaGrid.Children.Add(detalleGrid);

            return new ViewCell { View = citaGrid };
        }

        private object FindResource(string key)
        {
            object value;
            // Page resources are searched before application resources, so a page key shadows an
            // application key with the same name; null comes back when neither has it.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
