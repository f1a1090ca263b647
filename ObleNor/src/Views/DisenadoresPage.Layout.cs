/*
 * Builds the designers page in code: a logo title view, a header, and a three-tab view where each
 * tab scrolls a section made of two two-column flow lists with an advertisement view between them.
 * All lists bind their items to view-model collections and share one tapped command. The tab
 * content and a loading indicator swap visibility on IsBusy. InitializeComponent creates every
 * control field and registers the page under the name "page", so it must run before those fields
 * or the tile templates are used. Switching tabs logs a screen view and passes the new index to
 * the view model.
 */
using ObleNor.ViewModels;
using System;
using ObleNor.Base;
using ObleNor.Models;
using ObleNor.Services;
using Xamarin.Forms;
using DLToolkit.Forms.Controls;
using System.ComponentModel;
using Xam.Plugin.TabView;
using ObleNor.Converters;
using ObleNor.MarkupExtensions;
using ObleNor.Renderers;
using ObleNor.Views.Controls;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    public partial class DisenadoresPage : ViewPageBase
    {
        #region Controles
        private DisenadoresPage page;
        private TabViewControl TabViewDisenadores;
        private ScrollView ScrollMBFWM;
        private RelativeLayout RelativeLayoutDisenadoresMBFWM;
        private CustomFlowListView FlowListViewMBFWM_Top;
        private PublicidadContentView PublicidadWELRILIO;
        private CustomFlowListView FlowListViewMBFWM_Bottom;
        private ScrollView ScrollOFF;
        private RelativeLayout RelativeLayoutDisenadoresOFF;
        private CustomFlowListView FlowListViewOFF_Top;
        private PublicidadContentView PublicidadOFF;
        private CustomFlowListView FlowListViewOFF_Bottom;
        private ScrollView ScrollEGO;
        private RelativeLayout RelativeLayoutDisenadoresSAMSUNGEGO;
        private CustomFlowListView FlowListViewSAMSUNGEGO_Top;
        private PublicidadContentView PublicidadEGO;
        private CustomFlowListView FlowListViewSAMSUNGEGO_Bottom;
        #endregion

        #region Diseño
        private void InitializeComponent()
        {
            var boolInvertConverter = new BoolInvertConverter();
            Resources = new ResourceDictionary();
            Resources.Add("ItemTappedEventArgsConverter", new ItemTappedEventArgsConverter());
            Resources.Add("ItemIndexToMarginConverter", new ItemIndexToMarginConverter());
            Resources.Add("DisenadorFavoritoToImageConverter", new DisenadorFavoritoToImageConverter());
            Resources.Add("DisenadorNombreCompletoConverter", new DisenadorNombreCompletoConverter());
            Resources.Add("BoolInvertConverter", boolInvertConverter);

            page = this;
            // The tile templates find the page by this name.
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("page", this);
            BackgroundColor = (Color)GetStaticResource("PageBackgroundColor");
            NavigationPage.SetTitleView(this, CreateTitleView());

            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10)
            };

            mainLayout.Children.Add(new Label
            {
                Text = Translate("DISENADORES"),
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)GetStaticResource("HeaderLabelStyle")
            });

            var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            contentLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: boolInvertConverter));

            TabViewDisenadores = new TabViewControl { VerticalOptions = LayoutOptions.FillAndExpand };
            TabViewDisenadores.HeaderTabTextFontFamily = (string)GetStaticResource("RegularFont");
            TabViewDisenadores.HeaderBackgroundColor = Color.White;
            TabViewDisenadores.HeaderTabTextColor = Color.Black;
            TabViewDisenadores.HeaderSelectionUnderlineColor = (Color)GetStaticResource("ColorApp");
            TabViewDisenadores.HeaderSelectionUnderlineThickness = 2d;
            TabViewDisenadores.PropertyChanged += TabViewControl_PropertyChanged;

            //Colección MBFWM
            FlowListViewMBFWM_Top = CreateFlowListView("DisenadoresMBFWMIndexed_Top", FlowColumnExpand.Proportional,
                new DisenadorMBFWMTopTemplate { root = this }.LoadDataTemplate);
            PublicidadWELRILIO = new PublicidadContentView();
            FlowListViewMBFWM_Bottom = CreateFlowListView("DisenadoresMBFWMIndexed_Bottom", FlowColumnExpand.Proportional,
                new DisenadorMBFWMBottomTemplate { root = this }.LoadDataTemplate);
            ScrollMBFWM = CreateSeccion(out RelativeLayoutDisenadoresMBFWM, FlowListViewMBFWM_Top, PublicidadWELRILIO, FlowListViewMBFWM_Bottom);
            TabViewDisenadores.ItemSource.Add(new TabItem { HeaderText = Translate("SECCION_MBFWM"), Content = ScrollMBFWM });

            //Colección OFF
            FlowListViewOFF_Top = CreateFlowListView("DisenadoresOFFIndexed_Top", FlowColumnExpand.First,
                new DisenadorOFFTopTemplate { root = this }.LoadDataTemplate);
            PublicidadOFF = new PublicidadContentView();
            FlowListViewOFF_Bottom = CreateFlowListView("DisenadoresOFFIndexed_Bottom", FlowColumnExpand.Proportional,
                new DisenadorOFFBottomTemplate { root = this }.LoadDataTemplate);
            ScrollOFF = CreateSeccion(out RelativeLayoutDisenadoresOFF, FlowListViewOFF_Top, PublicidadOFF, FlowListViewOFF_Bottom);
            TabViewDisenadores.ItemSource.Add(new TabItem { HeaderText = Translate("SECCION_OFF"), Content = ScrollOFF });

            //Colección EGO
            FlowListViewSAMSUNGEGO_Top = CreateFlowListView("DisenadoresSAMSUNGEGOIndexed_Top", FlowColumnExpand.First,
                new DisenadorSAMSUNGEGOTopTemplate { root = this }.LoadDataTemplate);
            PublicidadEGO = new PublicidadContentView();
            FlowListViewSAMSUNGEGO_Bottom = CreateFlowListView("DisenadoresSAMSUNGEGOIndexed_Bottom", FlowColumnExpand.Proportional,
                new DisenadorSAMSUNGEGOBottomTemplate { root = this }.LoadDataTemplate);
            ScrollEGO = CreateSeccion(out RelativeLayoutDisenadoresSAMSUNGEGO, FlowListViewSAMSUNGEGO_Top, PublicidadEGO, FlowListViewSAMSUNGEGO_Bottom);
            TabViewDisenadores.ItemSource.Add(new TabItem { HeaderText = "EGO", Content = ScrollEGO });

            contentLayout.Children.Add(TabViewDisenadores);
            mainLayout.Children.Add(contentLayout);

            var busyLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 10
            };
            busyLayout.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            var activityIndicator = new ActivityIndicator();
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.Color = (Color)GetStaticResource("ColorApp");
            busyLayout.Children.Add(activityIndicator);

            busyLayout.Children.Add(new Label
            {
                Text = Translate("CARGANDO_DISENADORES"),
                Style = (Style)GetStaticResource("CargandoDatosLabelStyle")
            });
            mainLayout.Children.Add(busyLayout);

            Content = mainLayout;
        }

        private View CreateTitleView()
        {
            var titleGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0)
            };
            // The two star widths split the grid 40/60. Column 0 holds nothing, so the logo in
            // column 1 sits in the right 60% of the title area.
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.4, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.6, GridUnitType.Star) });

            var logo = new Image { Source = "MBFWM.png" };
            Grid.SetColumn(logo, 1);
            titleGrid.Children.Add(logo);

            return titleGrid;
        }

        /// <summary>
        /// Creates a two-column list whose items come from the view-model property named by
        /// itemsSourcePath. Every list sends taps to the same DisenadorSelectedCommand. The
        /// loadTemplate delegate builds each tile, and columnExpand decides how a last row with one
        /// item is widened.
        /// </summary>
        private CustomFlowListView CreateFlowListView(string itemsSourcePath, FlowColumnExpand columnExpand, Func<object> loadTemplate)
        {
            var flowListView = new CustomFlowListView
            {
                BackgroundColor = Color.Transparent,
                FlowColumnCount = 2,
                FlowColumnExpand = columnExpand,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                FlowColumnTemplate = new DataTemplate(loadTemplate)
            };
            flowListView.SetBinding(FlowListView.FlowItemsSourceProperty, itemsSourcePath);
            flowListView.SetBinding(FlowListView.FlowItemTappedCommandProperty, "DisenadorSelectedCommand");
            return flowListView;
        }

        /// <summary>
        /// Stacks the three views by constraints, not by a stack layout. The advertisement starts
        /// at the top list's height, and the bottom list starts 200 units lower. For example, a top
        /// list 600 high puts the ad at y=600 and the bottom list at y=800, leaving the ad a
        /// 200-unit band. The layout is handed back through the out parameter so the caller can
        /// keep it in a field.
        /// </summary>
        private ScrollView CreateSeccion(out RelativeLayout relativeLayout, CustomFlowListView flowListViewTop, PublicidadContentView publicidad, CustomFlowListView flowListViewBottom)
        {
            relativeLayout = new RelativeLayout { Padding = new Thickness(0, 10, 0, 0) };

            relativeLayout.Children.Add(flowListViewTop,
                Constraint.RelativeToParent(parent => parent.X),
                Constraint.RelativeToParent(parent => parent.Y),
                Constraint.RelativeToParent(parent => parent.Width));

            relativeLayout.Children.Add(publicidad,
                Constraint.RelativeToParent(parent => parent.X),
                Constraint.RelativeToView(flowListViewTop, (parent, view) => view.Height),
                Constraint.RelativeToParent(parent => parent.Width));

            flowListViewBottom.VerticalOptions = LayoutOptions.End;
            relativeLayout.Children.Add(flowListViewBottom,
                Constraint.RelativeToParent(parent => parent.X),
                Constraint.RelativeToView(flowListViewTop, (parent, view) => view.Height + 200d),
                Constraint.RelativeToParent(parent => parent.Width));

            return new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Padding = new Thickness(0, 5, 0, 0),
                Content = relativeLayout
            };
        }

        private object GetStaticResource(string key)
        {
            object value;
            // Page-level resources win over application-level ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // The markup extension is called directly outside XAML, so it gets a null service
            // provider.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
        #endregion

        #region Eventos
        public void TabViewControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The tab control raises PropertyChanged for many properties, and only a tab switch
            // should update the view model. Each change of the selected tab is logged as a
            // separate screen view.
            if (e.PropertyName == "SelectedTabIndex")
            {
                LocatorBase.Resolve<IAnalyticsService>().LogEvent("screen_view");

                // A tab switch assumes BindingContext is already a DisenadoresViewModel. The index
                // sent to the view model is the tab position: 0 for MBFWM, 1 for OFF, 2 for EGO.
                var viewModel = this.BindingContext as DisenadoresViewModel;
                viewModel.IndexItemCategory = TabViewDisenadores.SelectedTabIndex;
            }
        }
        #endregion
    }
}
