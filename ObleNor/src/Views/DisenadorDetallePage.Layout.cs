/*
 * Builds the designer detail page in code: a loading indicator shown while IsBusy, otherwise tabs
 * for information, photo collection and agenda, bound by property name.
 */
using DLToolkit.Forms.Controls;
using FFImageLoading.Forms;
using ObleNor.Base;
using ObleNor.Converters;
using ObleNor.MarkupExtensions;
using ObleNor.Renderers;
using ObleNor.Triggers;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    public partial class DisenadorDetallePage : ViewPageBase
    {
        private ViewPageBase page;
        private TabViewControl TabViewControlDisenador;
        private StackLayout StackLayoutColeccionDisenador;
        private CustomFlowListView FlowListViewColeccionDisenador;
        private VideoPlayer VideoPlayerDisenador;

        /// <summary>
        /// StaticResource checks the page's Resources before the application's, so the converter
        /// keys resolve only after Resources is assigned below.
        /// </summary>
        private void InitializeComponent()
        {
            T StaticResource<T>(string key) =>
                Resources.TryGetValue(key, out var value) ? (T)value : (T)Application.Current.Resources[key];

            string Translate(string key) =>
                (string)new TranslateExtension { Text = key }.ProvideValue(null);

            page = this;
            TabViewControlDisenador = new TabViewControl();
            StackLayoutColeccionDisenador = new StackLayout();
            VideoPlayerDisenador = new VideoPlayer();
            FlowListViewColeccionDisenador = new CustomFlowListView();

            Resources = new ResourceDictionary
            {
                { "DateTimeToEventDateFormatConverter", new DateTimeToEventDateFormatConverter() },
                { "FavoritoToImageConverter", new FavoritoToImageConverter() },
                { "ItemIndexToMarginConverter", new ItemIndexToMarginConverter() },
                { "DisenadorNombreCompletoConverter", new DisenadorNombreCompletoConverter() },
                { "BoolInvertConverter", new BoolInvertConverter() },
                { "DisenadorRedSocialToVisibilityConverter", new DisenadorRedSocialToVisibilityConverter() },
                { "RedSocialTypeToImageConverter", new RedSocialTypeToImageConverter() },
                { "LineBreakToNewLineConverter", new LineBreakToNewLineConverter() },
                { "EmptyToInvisibleConverter", new EmptyToInvisibleConverter() }
            };

            BackgroundColor = StaticResource<Color>("PageBackgroundColor");

            // Title view with the event logo
            var titleView = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(.4, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(.6, GridUnitType.Star) }
                }
            };
            var logoImage = new Image { Source = "PELSALIN.png" };
            Grid.SetColumn(logoImage, 1);
            titleView.Children.Add(logoImage);
            NavigationPage.SetTitleView(this, titleView);

            var pageLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10)
            };

            var disenadorLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            disenadorLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: StaticResource<IValueConverter>("BoolInvertConverter")));

            var nombreLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Style = StaticResource<Style>("DisenadorNombreLabelStyle")
            };
            nombreLabel.SetBinding(Label.TextProperty, new Binding("Disenador", converter: StaticResource<IValueConverter>("DisenadorNombreCompletoConverter")));
            Grid.SetRow(nombreLabel, 0);
            disenadorLayout.Children.Add(nombreLabel);

            var favoritoImage = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 40,
                BackgroundColor = Color.Transparent
            };
            favoritoImage.SetBinding(Image.SourceProperty, new Binding("IsFavorito", converter: StaticResource<IValueConverter>("FavoritoToImageConverter")));
            Grid.SetRow(favoritoImage, 1);
            var favoritoTap = new TapGestureRecognizer();
            favoritoTap.SetBinding(TapGestureRecognizer.CommandProperty, "FavoritoCommand");
            favoritoImage.GestureRecognizers.Add(favoritoTap);
            disenadorLayout.Children.Add(favoritoImage);

            TabViewControlDisenador.VerticalOptions = LayoutOptions.FillAndExpand;
            TabViewControlDisenador.HeaderTabTextFontFamily = StaticResource<string>("RegularFont");
            TabViewControlDisenador.HeaderBackgroundColor = Color.White;
            TabViewControlDisenador.HeaderTabTextColor = Color.Black;
            TabViewControlDisenador.HeaderSelectionUnderlineColor = StaticResource<Color>("ColorApp");
            TabViewControlDisenador.HeaderSelectionUnderlineThickness = 2;

            // Information tab
            var informacionTab = new TabItem { HeaderText = Translate("INFORMACION") };
            var informacionScroll = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            var informacionLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0)
            };

            var portadaImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.AspectFill,
                LoadingPlaceholder = "nodisponible_h.jpg"
            };
            portadaImage.SetBinding(VisualElement.HeightRequestProperty, "ImagePortadaHeightRequest");
            portadaImage.SetBinding(CachedImage.SourceProperty, "Disenador.Portada");
            portadaImage.SetBinding(CachedImage.CacheDurationProperty, "ImageCacheDuration");
            informacionLayout.Children.Add(portadaImage);

            var descripcionLabel = new Label
            {
                Style = StaticResource<Style>("DisenadorDescrìpcionLabelStyle"),
                Margin = new Thickness(20, 10)
            };
            descripcionLabel.SetBinding(Label.FormattedTextProperty, new Binding("Disenador.Descripcion", converter: StaticResource<IValueConverter>("LineBreakToNewLineConverter")));
            informacionLayout.Children.Add(descripcionLabel);

            var contactoTitleLabel = new Label
            {
                Text = Translate("CONTACTO_PRENSA"),
                Style = StaticResource<Style>("DisenadorDescrìpcionTitleLabelStyle"),
                Margin = new Thickness(20, 0)
            };
            contactoTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Disenador.Contacto", converter: StaticResource<IValueConverter>("EmptyToInvisibleConverter")));
            informacionLayout.Children.Add(contactoTitleLabel);

            var contactoLabel = new Label
            {
                Style = StaticResource<Style>("DisenadorDescrìpcionLabelStyle"),
                Margin = new Thickness(20, 0)
            };
            contactoLabel.SetBinding(Label.FormattedTextProperty, new Binding("Disenador.Contacto", converter: StaticResource<IValueConverter>("LineBreakToNewLineConverter")));
            informacionLayout.Children.Add(contactoLabel);

            var contactoCompradoresTitleLabel = new Label
            {
                Text = Translate("CONTACTO_COMPRADORES"),
                Style = StaticResource<Style>("DisenadorDescrìpcionTitleLabelStyle"),
                Margin = new Thickness(20, 10, 20, 0)
            };
            contactoCompradoresTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Disenador.ContactoCompradores", converter: StaticResource<IValueConverter>("EmptyToInvisibleConverter")));
            informacionLayout.Children.Add(contactoCompradoresTitleLabel);

            var contactoCompradoresLabel = new Label
            {
                Style = StaticResource<Style>("DisenadorDescrìpcionLabelStyle"),
                Margin = new Thickness(20, 0)
            };
            contactoCompradoresLabel.SetBinding(Label.FormattedTextProperty, new Binding("Disenador.ContactoCompradores", converter: StaticResource<IValueConverter>("LineBreakToNewLineConverter")));
            informacionLayout.Children.Add(contactoCompradoresLabel);

            var redesSocialesLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 10),
                Spacing = 30
            };
            for (var index = 1; index <= 3; index++)
            {
                var redSocialImage = new Image
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = 30
                };
                redSocialImage.SetBinding(VisualElement.IsVisibleProperty, new Binding($"Disenador.TipoRedSocial{index}", converter: StaticResource<IValueConverter>("DisenadorRedSocialToVisibilityConverter")));
                redSocialImage.SetBinding(Image.SourceProperty, new Binding($"Disenador.TipoRedSocial{index}", converter: StaticResource<IValueConverter>("RedSocialTypeToImageConverter")));
                var redSocialTap = new TapGestureRecognizer();
                redSocialTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenURLRedSocialCommand");
                redSocialTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, $"Disenador.UrlRedSocial{index}");
                redSocialImage.GestureRecognizers.Add(redSocialTap);
                redesSocialesLayout.Children.Add(redSocialImage);
            }
            informacionLayout.Children.Add(redesSocialesLayout);

            informacionScroll.Content = informacionLayout;
            informacionTab.Content = informacionScroll;
            TabViewControlDisenador.ItemSource.Add(informacionTab);

            // Collection tab
            var coleccionTab = new TabItem { HeaderText = Translate("COLECCION") };
            var coleccionScroll = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            coleccionScroll.Scrolled += ScrollView_Scrolled;
            coleccionScroll.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsColeccionEmpty", converter: StaticResource<IValueConverter>("BoolInvertConverter")));

            StackLayoutColeccionDisenador.VerticalOptions = LayoutOptions.FillAndExpand;
            StackLayoutColeccionDisenador.Padding = new Thickness(0, 10, 0, 0);

            var coleccionVaciaGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 100, 10, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            coleccionVaciaGrid.SetBinding(VisualElement.IsVisibleProperty, "IsColeccionEmpty");
            var coleccionVaciaImage = new Image { Source = "coleccion_empty.png", HeightRequest = 50 };
            Grid.SetRow(coleccionVaciaImage, 0);
            coleccionVaciaGrid.Children.Add(coleccionVaciaImage);
            var coleccionVaciaLabel = new Label
            {
                Text = Translate("COLECCION_VACIA"),
                Style = StaticResource<Style>("FavoritosEmptyLabelStyle")
            };
            Grid.SetRow(coleccionVaciaLabel, 1);
            coleccionVaciaGrid.Children.Add(coleccionVaciaLabel);
            StackLayoutColeccionDisenador.Children.Add(coleccionVaciaGrid);

            VideoPlayerDisenador.SetValue(VideoPlayer.AutoPlayProperty, false);
            VideoPlayerDisenador.SetBinding(VisualElement.HeightRequestProperty, "VideoHeightRequest");
            VideoPlayerDisenador.SetBinding(VisualElement.IsVisibleProperty, "IsVideoAvailable");
            StackLayoutColeccionDisenador.Children.Add(VideoPlayerDisenador);

            var cargandoColeccionLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 10
            };
            cargandoColeccionLayout.SetBinding(VisualElement.IsVisibleProperty, "IsColeccionLoading");
            var cargandoColeccionIndicator = new ActivityIndicator
            {
                Color = StaticResource<Color>("ColorApp"),
                Margin = new Thickness(0, 10, 0, 0)
            };
            cargandoColeccionIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsColeccionLoading");
            cargandoColeccionLayout.Children.Add(cargandoColeccionIndicator);
            cargandoColeccionLayout.Children.Add(new Label
            {
                Text = Translate("CARGANDO_COLECCION"),
                Style = StaticResource<Style>("CargandoDatosLabelStyle")
            });
            StackLayoutColeccionDisenador.Children.Add(cargandoColeccionLayout);

            var noFotosGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 20, 10, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            noFotosGrid.SetBinding(VisualElement.IsVisibleProperty, "NoFotosColeccion");
            var noFotosImage = new Image { Source = "coleccion_empty.png", HeightRequest = 50 };
            Grid.SetRow(noFotosImage, 0);
            noFotosGrid.Children.Add(noFotosImage);
            var noFotosLabel = new Label
            {
                Text = Translate("COLECCION_NOFOTOS"),
                Style = StaticResource<Style>("FavoritosEmptyLabelStyle")
            };
            Grid.SetRow(noFotosLabel, 1);
            noFotosGrid.Children.Add(noFotosLabel);
            StackLayoutColeccionDisenador.Children.Add(noFotosGrid);

            FlowListViewColeccionDisenador.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsColeccionLoading", converter: StaticResource<IValueConverter>("BoolInvertConverter")));
            FlowListViewColeccionDisenador.SetBinding(FlowListView.FlowItemsSourceProperty, "FotosIndexed");
            FlowListViewColeccionDisenador.SetBinding(FlowListView.FlowItemTappedCommandProperty, "VerFotoCommand");
            FlowListViewColeccionDisenador.BackgroundColor = Color.Transparent;
            FlowListViewColeccionDisenador.FlowColumnCount = 2;
            FlowListViewColeccionDisenador.FlowColumnExpand = FlowColumnExpand.First;
            FlowListViewColeccionDisenador.SeparatorVisibility = SeparatorVisibility.None;
            FlowListViewColeccionDisenador.HasUnevenRows = true;
            FlowListViewColeccionDisenador.FlowColumnTemplate = new DataTemplate(new FotoTemplateLoader { root = this }.LoadDataTemplate);
            StackLayoutColeccionDisenador.Children.Add(FlowListViewColeccionDisenador);

            coleccionScroll.Content = StackLayoutColeccionDisenador;
            coleccionTab.Content = coleccionScroll;
            TabViewControlDisenador.ItemSource.Add(coleccionTab);

            // Agenda tab
            var agendaTab = new TabItem { HeaderText = Translate("AGENDA") };
            var agendaLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0)
            };
            var citasListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = StaticResource<Color>("PageBackgroundColor"),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent,
                IsGroupingEnabled = true
            };
            citasListView.SetBinding(ListView.ItemsSourceProperty, "CitasGrouped");
            citasListView.GroupHeaderTemplate = new DataTemplate(new CitaGroupHeaderTemplateLoader { root = this }.LoadDataTemplate);
            citasListView.ItemTemplate = new DataTemplate(new CitaTemplateLoader { root = this }.LoadDataTemplate);
            citasListView.Triggers.Add(new EventTrigger
            {
                Event = "ItemSelected",
                Actions = { new DeselectListViewItemAction() }
            });
            agendaLayout.Children.Add(citasListView);
            agendaTab.Content = agendaLayout;
            TabViewControlDisenador.ItemSource.Add(agendaTab);

            disenadorLayout.Children.Add(TabViewControlDisenador);
            pageLayout.Children.Add(disenadorLayout);

            // Loading indicator while the designer is fetched
            var cargandoDisenadorLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 10
            };
            cargandoDisenadorLayout.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            var cargandoDisenadorIndicator = new ActivityIndicator { Color = StaticResource<Color>("ColorApp") };
            cargandoDisenadorIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            cargandoDisenadorLayout.Children.Add(cargandoDisenadorIndicator);
            cargandoDisenadorLayout.Children.Add(new Label
            {
                Text = Translate("CARGANDO_DISENADOR"),
                Style = StaticResource<Style>("CargandoDatosLabelStyle")
            });
            pageLayout.Children.Add(cargandoDisenadorLayout);

            Content = pageLayout;
        }
    }
}
