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
        /// Builds one row cell for the appointment list; each call returns a new cell, so rows
        /// share no views.
        /// </summary>
        object LoadDataTemplate()
        {
            var _ContentCell = new ViewCell();
            var _RootGrid = new Grid();
            _RootGrid.SetValue(View.MarginProperty, new Thickness(20, 5));
            _RootGrid.SetValue(Grid.RowSpacingProperty, 0.0);
            _RootGrid.SetValue(VisualElement.BackgroundColorProperty, (Color)FindStaticResource("PageBackgroundColor"));
            // The time column is fixed at 50 units and the text column takes the rest, so every
            // row's text lines up whatever the time's length.
            _RootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            _RootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var tapGestureRecognizer = new TapGestureRecognizer();
            // Each row's BindingContext is its appointment, so the command is read from the
            // BindingContext of the element named "page" rather than from the row.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.VerDisenadorCitaCommand", source: this.FindByName<object>("page")));
            // "." hands the whole appointment to the command as its parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            _RootGrid.GestureRecognizers.Add(tapGestureRecognizer);

            var _Label = new Label();
            _Label.SetBinding(Label.TextProperty, new Binding("Hora"));
            _Label.SetValue(Grid.ColumnProperty, 0);
            // The time deliberately reuses the title style, so a change to that style affects
            // both.
            _Label.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaTituloLabelStyle"));
            _Label.SetValue(View.MarginProperty, new Thickness(0, 0, 10, 0));
            _Label.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            _Label.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            _RootGrid.Children.Add(_Label);

            var _Grid = new Grid();
            _Grid.SetValue(Grid.ColumnProperty, 1);
            // The OnPlatform cast gives 2 on iOS, 0 on Android, and the type's default of 0 on any
            // other platform.
            _Grid.SetValue(Grid.RowSpacingProperty, (double)new OnPlatform<double>
            {
                Android = 0.0,
                iOS = 2.0
            });
            _Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var _Label1 = new Label();
            // "." passes the whole appointment to the converter, which builds the name from it.
            _Label1.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)FindStaticResource("CitaDisenadorToNombreApellidosConverter")));
            _Label1.SetValue(Grid.RowProperty, 0);
            _Label1.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaNombreApellidosLabelStyle"));
            _Label1.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            _Label1.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            _Grid.Children.Add(_Label1);

            var _Label2 = new Label();
            _Label2.SetBinding(Label.TextProperty, new Binding("Titulo"));
            // Row 2 puts the title last; the venue sits in row 1, so children are added out of
            // visual order.
            _Label2.SetValue(Grid.RowProperty, 2);
            _Label2.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaTituloLabelStyle"));
            _Label2.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            _Label2.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            _Grid.Children.Add(_Label2);

            var _Label3 = new Label();
            _Label3.SetBinding(Label.TextProperty, new Binding("Lugar"));
            _Label3.SetValue(Grid.RowProperty, 1);
            _Label3.SetValue(VisualElement.StyleProperty, (Style)FindStaticResource("DisenadorCitaLugarLabelStyle"));
            _Label3.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
            _Label3.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            _Grid.Children.Add(_Label3);

            _RootGrid.Children.Add(_Grid);
            _ContentCell.View = _RootGrid;
            return _ContentCell;
        }

        /// <summary>
        /// Page resources win over application resources for the same key; a key in neither throws,
        /// so a missing resource fails as soon as the template is built.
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
