/*
 * Builds, in code, the visual tree for one designer cell: a two-row grid with a cached sketch
 * image on top and a footer holding the designer's name and a favourite star. Each cell binds to a
 * context exposing Item and Index. Height, cache duration and the favourite command come instead
 * from the binding context of the element named "page". The root field must be set before
 * LoadDataTemplate runs, because every resource and element lookup goes through it.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace ObleNor.Views
{
    public partial class DisenadoresPage
    {
        #region Private Methods

        private sealed class DisenadorMBFWMBottomTemplate
        {
            internal DisenadoresPage root;

            internal object LoadDataTemplate()
            {
                // The image row takes all remaining height; the footer row is fixed at 30 units.
                var grid = new Grid
                {
                    RowDefinitions = {new RowDefinition {Height = GridLength.Star},
                        new RowDefinition {Height = new GridLength(30)}},
                    Margin = new Thickness(0, 0, 0, 10)
                };
                var image = new CachedImage
                {
                    VerticalOptions = LayoutOptions.Start,
                    Aspect = Aspect.AspectFit
                };
                image.SetValue(Grid.RowProperty, 0);
                image.SetBinding(CachedImage.SourceProperty, new Binding("Item.Boceto"));
                // The image margin is derived from the cell's Index through a converter, so it can
                // vary by position.
                image.SetBinding(View.MarginProperty, new Binding("Index", converter: (IValueConverter) root.GetStaticResource("ItemIndexToMarginConverter")));
                // With the source set to the page element, the path resolves against the page's
                // binding context rather than the cell's.
                image.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeightRequest", source: root.FindByName<object>("page")));
                image.LoadingPlaceholder = "nodisponible_v.jpg";
                image.SetBinding(CachedImage.CacheDurationProperty, new Binding("BindingContext.ImageCacheDuration", source: root.FindByName<object>("page")));
                grid.Children.Add(image);

                var footerGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = GridLength.Star},
                        new ColumnDefinition {Width = GridLength.Auto}
                    }
                };
                // The footer goes in the fixed 30-unit bottom row.
                footerGrid.SetValue(Grid.RowProperty, 1);

                var labelName = new Label
                {
                    Style = (Style) root.GetStaticResource("DisenadorNombreMiniLabelStyle"),
                    Margin = new Thickness(10, 0, 0, 0)
                };
                labelName.SetBinding(Label.TextProperty, new Binding("Item", converter: (IValueConverter) root.GetStaticResource("DisenadorNombreCompletoConverter")));
                labelName.SetValue(Grid.ColumnProperty, 0);
                footerGrid.Children.Add(labelName);

                // The star sits in the Auto-width column, so the name label gets the remaining
                // width.
                var star = new Image
                {
                    HeightRequest = 20,
                    Margin = new Thickness(0, 0, 5, 0),
                    HorizontalOptions = LayoutOptions.End
                };
                star.SetBinding(Image.SourceProperty, new Binding("Item.ID", converter: (IValueConverter) root.GetStaticResource("DisenadorFavoritoToImageConverter")));
                star.SetValue(Grid.ColumnProperty, 1);
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FavoritoCommand", source: root.FindByName<object>("page")));
                // "." passes the cell's whole binding context as the command parameter, not just
                // Item.ID.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                star.GestureRecognizers.Add(tap);
                footerGrid.Children.Add(star);
                grid.Children.Add(footerGrid);
            
                return grid;
            }
        }

        #endregion
    }
}
