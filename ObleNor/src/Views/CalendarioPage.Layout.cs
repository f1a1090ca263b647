/*
 * Builds the calendar page in code: resources, a logo title view, a season header, three tabs of
 * grouped appointment lists and a loading panel, all bound by path to the binding context. IsBusy
 * shows the loading panel and hides the lists, header, separator and footer. Each tab's list comes
 * from CreateCitasListView with one shared template selector.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ObleNor.Base;
using Xam.Plugin.TabView;
using ObleNor.Triggers;
using ObleNor.Converters;
using ObleNor.MarkupExtensions;
using ObleNor.TemplatesSelector;

using ObleNor.Services;

namespace ObleNor.Views
{
    public partial class CalendarioPage : ViewPageBase
    {
        #region layout

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var citaDisenadorTemplate = new DataTemplate(new CitaDisenadorTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("CitaDisenadorTemplate", citaDisenadorTemplate);

            var citaTemplate = new DataTemplate(new CitaTemplateLoader { root = this }.LoadDataTemplate);
            resources.Add("CitaTemplate", citaTemplate);

            var citaTemplateSelector = new CitaTemplateSelector
            {
                CitaDisenadorTemplate = citaDisenadorTemplate,
                CitaTemplate = citaTemplate
            };
            resources.Add("CitaTemplateSelector", citaTemplateSelector);

            var boolInvertConverter = new BoolInvertConverter();
            var lineBreakToNewLineConverter = new LineBreakToNewLineConverter();
            resources.Add("DateTimeToEventDateFormatConverter", new DateTimeToEventDateFormatConverter());
            resources.Add("BoolInvertConverter", boolInvertConverter);
            resources.Add("LineBreakToNewLineConverter", lineBreakToNewLineConverter);
            resources.Add("CitaDisenadorToNombreApellidosConverter", new CitaDisenadorToNombreApellidosConverter());
            Resources = resources;

            BackgroundColor = (Color)FindStaticResource("PageBackgroundColor");

            var titleGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0)
            };
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.4, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.6, GridUnitType.Star) });
            var logo = new Image { Source = "PELSALIN.png" };
            Grid.SetColumn(logo, 1);
            titleGrid.Children.Add(logo);
            NavigationPage.SetTitleView(this, titleGrid);

            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10)
            };

            mainLayout.Children.Add(new Label
            {
                Text = TranslateText("CALENDARIO"),
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindStaticResource("HeaderLabelStyle")
            });

            var calendarioLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            calendarioLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: boolInvertConverter));

            var informacionLayout = new StackLayout { Padding = new Thickness(0), Spacing = 0 };
            var temporadaLabel = new Label { Style = (Style)FindStaticResource("CalendarioHeaderBoldLabelStyle") };
            temporadaLabel.SetBinding(Label.TextProperty, "Informacion.Temporada");
            informacionLayout.Children.Add(temporadaLabel);
            var fechasLabel = new Label { Style = (Style)FindStaticResource("CalendarioHeaderLabelStyle") };
            fechasLabel.SetBinding(Label.TextProperty, "Informacion.Fechas");
            informacionLayout.Children.Add(fechasLabel);
            var ubicacionLabel = new Label { Style = (Style)FindStaticResource("CalendarioHeaderLabelStyle") };
            ubicacionLabel.SetBinding(Label.TextProperty, "Informacion.Ubicacion");
            informacionLayout.Children.Add(ubicacionLabel);
            calendarioLayout.Children.Add(informacionLayout);

            var tabView = new TabViewControl
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeaderTabTextFontFamily = (string)FindStaticResource("RegularFont"),
                HeaderBackgroundColor = Color.White,
                HeaderTabTextColor = Color.Black,
                HeaderSelectionUnderlineColor = (Color)FindStaticResource("ColorApp"),
                HeaderSelectionUnderlineThickness = 2
            };
            tabView.PropertyChanged += TabViewControl_PropertyChanged;

            var principalListView = CreateCitasListView("CitasMellaVoGrouped", citaTemplateSelector);
            principalListView.Margin = new Thickness(20);
            var principalTabItem = new TabItem { HeaderText = TranslateText("SECCION_PELSALIN"), Content = principalListView };
            principalListView.GroupHeaderTemplate = new DataTemplate(new PrincipalGroupHeaderTemplateLoader { root = this }.LoadDataTemplate);
            tabView.ItemSource.Add(principalTabItem);

            var offListView = CreateCitasListView("CitasOFFGrouped", citaTemplateSelector);
            var offTabItem = new TabItem { HeaderText = TranslateText("SECCION_OFF"), Content = offListView };
            offListView.GroupHeaderTemplate = new DataTemplate(new OffGroupHeaderTemplateLoader { root = this }.LoadDataTemplate);
            tabView.ItemSource.Add(offTabItem);

            var egoListView = CreateCitasListView("CitasSAMSUNGEGOGrouped", citaTemplateSelector);
            var egoTabItem = new TabItem { HeaderText = "EGO", Content = egoListView };
            egoListView.GroupHeaderTemplate = new DataTemplate(new EgoGroupHeaderTemplateLoader { root = this }.LoadDataTemplate);
            tabView.ItemSource.Add(egoTabItem);

            calendarioLayout.Children.Add(tabView);
            mainLayout.Children.Add(calendarioLayout);

            var cargandoLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 10
            };
            cargandoLayout.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            var cargandoIndicator = new ActivityIndicator { Color = (Color)FindStaticResource("ColorApp") };
            cargandoIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            cargandoLayout.Children.Add(cargandoIndicator);
            cargandoLayout.Children.Add(new Label
            {
                Text = TranslateText("CARGANDO_CALENDARIO"),
                Style = (Style)FindStaticResource("CargandoDatosLabelStyle")
            });
            mainLayout.Children.Add(cargandoLayout);

            var separador = new BoxView
            {
                BackgroundColor = (Color)FindStaticResource("ColorApp"),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End
            };
            separador.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: boolInvertConverter));
            mainLayout.Children.Add(separador);

            var pieLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(20, 2),
                Spacing = 0
            };
            pieLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: boolInvertConverter));
            var pieLabel = new Label { Style = (Style)FindStaticResource("CalendarioFooterLabelStyle") };
            pieLabel.SetBinding(Label.TextProperty, new Binding("Informacion.InformacionPie", converter: lineBreakToNewLineConverter));
            pieLayout.Children.Add(pieLabel);
            mainLayout.Children.Add(pieLayout);

            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("page", this);
            ((INameScope)nameScope).RegisterName("TabViewCalendario", tabView);
            page = this;
            TabViewCalendario = tabView;

            Content = mainLayout;
        }

        private ListView CreateCitasListView(string itemsSourcePath, DataTemplate itemTemplate)
        {
            var listView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = (Color)FindStaticResource("PageBackgroundColor"),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent,
                IsGroupingEnabled = true,
                IsPullToRefreshEnabled = true,
                ItemTemplate = itemTemplate
            };
            listView.SetBinding(ListView.ItemsSourceProperty, itemsSourcePath);
            listView.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            // All three lists bind the same IsRefreshing and refresh command, so a pull on any tab
            // shows the spinner on every tab.
            listView.SetBinding(ListView.RefreshCommandProperty, "RefreshAllSeccionesCalendarioCommand");

            var itemSelectedTrigger = new EventTrigger { Event = "ItemSelected" };
            itemSelectedTrigger.Actions.Add(new DeselectListViewItemAction());
            listView.Triggers.Add(itemSelectedTrigger);

            return listView;
        }

        private static string TranslateText(string key)
        {
            // Passes a null service provider because the extension is called here outside XAML
            // parsing.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        #endregion
    }
}
