/*
 * Builds the group header cells for a grouped list, each showing its group's Key as a date on a
 * white, padded stack. The three header properties build identical templates, and resources are
 * fetched inside the template factory, so on each cell creation.
 */
using ObleNor.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    public partial class CalendarioPage : ViewPageBase
    {
        /// <summary>
        /// Each property read returns a new DataTemplate instance.
        /// </summary>
        internal DataTemplate PrimerGrupoCabeceraTemplate => CreateFechaGroupHeaderTemplate();

        internal DataTemplate SegundoGrupoCabeceraTemplate => CreateFechaGroupHeaderTemplate();

        internal DataTemplate TercerGrupoCabeceraTemplate => CreateFechaGroupHeaderTemplate();

        private DataTemplate CreateFechaGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var fechaLabel = new Label();
                // The bound group object must expose a Key property.
                fechaLabel.SetBinding(Label.TextProperty,
                    new Binding("Key", converter: (IValueConverter)FindResource("DateTimeToEventDateFormatConverter")));
                fechaLabel.Style = (Style)FindResource("DisenadorCitaFechaLabelStyle");

                // Thickness order is left, top, right, bottom: 20, 20, 10, 20.
                var layout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(20, 20, 10, 20),
                    BackgroundColor = Color.White
                };
                layout.Children.Add(fechaLabel);

                return new ViewCell { View = layout };
            });
        }
    }
}
