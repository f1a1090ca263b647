/*
 * Builds, in code, the list-cell template for one appointment in the calendar page: a two-column
 * grid with the hour on the left and a three-row detail grid on the right holding name, place and
 * title. Every style, colour and converter is fetched by key through FindStaticResource, which
 * checks the page's resources before the application's and throws when neither has the key.
 * Tapping the cell runs a command found on the binding context of the element named "page".
 */
namespace ObleNor.Views
{
    using Autofac;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using ObleNor.Base;
    using ObleNor.Config;
    using ObleNor.ViewModels;
    using SQLite;
    using System;

    public partial class CalendarioPage : ViewPageBase
    {
        /// <summary>
        /// Creates a new ViewCell and new controls on each call, so no control is shared between
        /// rows.
        /// </summary>
        object LoadDataTemplate()
        {
            var viewCell = new ViewCell();
            var citaGrid = new Grid();
            citaGrid.SetValue(View.MarginProperty, new Thickness(20, 5));
            citaGrid.SetValue(Grid.RowSpacingProperty, 0.0);
            citaGrid.SetValue(VisualElement.BackgroundColorProperty, (Color)FindStaticResource("PageBackgroundColor"));
            // The first column is fixed at 50 units for the hour, and the star column gives the
            // details all the remaining width.
            citaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            citaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The command comes from the page's binding context, not the cell's, because the
            // cell's binding context is the appointment item itself.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.VerDisenadorCitaCommand", source: this.FindByName<object>("page")));
            // The "." path passes the whole item bound to the cell as the command parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            citaGrid.GestureRecognizers.Add(tapGestureRecognizer);

            var horaLabel = new Label();
            horaLabel.SetBinding(Label.TextProperty, new Binding("Hora"));
            horaLabel.SetValue(Grid.ColumnProperty, 0);
            horaLabel.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaTituloLabelStyle"));
            horaLabel.SetValue(View.MarginProperty, new Thickness(0, 0, 10, 0));
            horaLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            horaLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            citaGrid.Children.Add(horaLabel);

            var detalleGrid = new Grid();
            detalleGrid.SetValue(Grid.ColumnProperty, 1);
            // The cast to double takes the value for the current platform, so rows are spaced 0 on
            // Android and 2 on iOS.
            detalleGrid.SetValue(Grid.RowSpacingProperty, (double)new OnPlatform<double>
            {
                Android = 0.0,
                iOS = 2.0
            });
            detalleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detalleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detalleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var nombreLabel = new Label();
            // Binding to "." hands the converter the whole item rather than a single property.
            nombreLabel.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)FindStaticResource("CitaDisenadorToNombreApellidosConverter")));
            nombreLabel.SetValue(Grid.RowProperty, 0);
            nombreLabel.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaNombreApellidosLabelStyle"));
            nombreLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            nombreLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            detalleGrid.Children.Add(nombreLabel);

            var tituloLabel = new Label();
            tituloLabel.SetBinding(Label.TextProperty, new Binding("Titulo"));
            // Rows are not assigned in the order the labels are created: place goes to row 1 and
            // title to row 2, so the cell shows name, place, title from top to bottom.
            tituloLabel.SetValue(Grid.RowProperty, 2);
            tituloLabel.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaTituloLabelStyle"));
            tituloLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            tituloLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            detalleGrid.Children.Add(tituloLabel);

            var lugarLabel = new Label();
            lugarLabel.SetBinding(Label.TextProperty, new Binding("Lugar"));
            lugarLabel.SetValue(Grid.RowProperty, 1);
            lugarLabel.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaLugarLabelStyle"));
            lugarLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
            lugarLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            detalleGrid.Children.Add(lugarLabel);

            citaGrid.Children.Add(detalleGrid);
            viewCell.View = citaGrid;
            return viewCell;
        }

        /// <summary>
        /// Page resources are checked first, so a key defined on the page wins over the same key at
        /// application level. A missing key throws while the template is being built.
        /// </summary>
        object FindStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new InvalidOperationException($"StaticResource not found for key {key}");
        }
    }
}
