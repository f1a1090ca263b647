/*
 * Builds in code the cell view for one designer entry: a grid whose first row holds a cached
 * sketch image and whose fixed 30-unit second row holds the name and a tappable favorite icon.
 * Item-level values come from the cell's binding context (Item and Index), while the image height,
 * the cache duration and the favorite command come from the page's own BindingContext through
 * bindings whose source is root. The root field must be set before LoadDataTemplate runs, because
 * resource lookups and those bindings all go through it.
 */
using FFImageLoading.Forms;
using ObleNor.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    public partial class DisenadoresPage : ViewPageBase
    {
        #region DataTemplate

        private sealed class DisenadorOFFBottomTemplate
        {
            /// <summary>
            /// Every GetStaticResource call and every page-level binding uses this page, so it must
            /// be assigned before LoadDataTemplate is called.
            /// </summary>
            internal DisenadoresPage root;

            /// <summary>
            /// Each call builds a new set of controls, so no two cells share views.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var boceto = new CachedImage
                {
                    VerticalOptions = LayoutOptions.Start,        // para respetar el margen izq (sin esto el layout lo expande para que ocupe todo el ancho)
                    Aspect = Aspect.AspectFit,
                    LoadingPlaceholder = "nodisponible_v.jpg",
                };
                Grid.SetRow(boceto, 0);
                boceto.SetBinding(CachedImage.SourceProperty, new Binding("Item.Boceto"));
                // The cell's Index goes through a page resource converter to pick the margin.
                boceto.SetBinding(View.MarginProperty, new Binding("Index", converter: (IValueConverter)root.GetStaticResource("ItemIndexToMarginConverter")));
                // With source root, the path runs through the page's view model, not the cell's
                // item.
                boceto.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeightRequest", source: root));
                // Cache duration comes from the page view model too, like the height above.
                boceto.SetBinding(CachedImage.CacheDurationProperty, new Binding("BindingContext.ImageCacheDuration", source: root));

                // nombre disenador
                var nombre = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    Style = (Style)root.GetStaticResource("DisenadorNombreMiniLabelStyle"),
                };
                Grid.SetColumn(nombre, 0);
                nombre.SetBinding(Label.TextProperty, new Binding("Item", converter: (IValueConverter)root.GetStaticResource("DisenadorNombreCompletoConverter")));

                // boton favorito
                var favoritoTap = new TapGestureRecognizer();
                favoritoTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FavoritoCommand", source: root));
                // "." passes the whole cell binding context, not only Item, to the command.
                favoritoTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(".")); // ie, disenadores.item

                var favorito = new Image
                {
                    HorizontalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 5, 0),
                    HeightRequest = 20,
                };
                Grid.SetColumn(favorito, 1);
                // The converter receives only the item's ID and returns the icon image.
                favorito.SetBinding(Image.SourceProperty, new Binding("Item.ID", converter: (IValueConverter)root.GetStaticResource("DisenadorFavoritoToImageConverter")));
                favorito.GestureRecognizers.Add(favoritoTap);

                var info = new Grid
                {
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto },
                    },
                    Children = {
                        nombre,
                        favorito,
                    },
                };
                Grid.SetRow(info, 1);

                // The star row takes whatever height is left after the fixed 30-unit info row.
                return new Grid
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    RowDefinitions = {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(30) },
                    },
                    Children = {
                        boceto,
                        info,
                    },
                };
            }
        }

        #endregion
    }
}
