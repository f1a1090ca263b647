/*
 * Builds, in code, the cells of the designer detail page's lists: a collection photo, a day header
 * of the agenda, and an appointment. Each loader returns a new view tree from each
 * LoadDataTemplate call. The photo and header loaders read converters from the page's resources
 * through root, so root must be set before loading. Most bindings resolve against each item's
 * context; the photo's height and cache duration instead go through the page's own BindingContext.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using ObleNor.Base;
using ObleNor.ViewModels;

namespace ObleNor.Views
{
    public partial class DisenadorDetallePage : ViewPageBase
    {
        /// <summary>
        /// A collection photo: two to a row, the side margin from its index, the height from the
        /// page's view model.
        /// </summary>
        private sealed class FotoTemplateLoader
        {
            /// <summary>
            /// Must be assigned before LoadDataTemplate, which reads the margin converter and the
            /// height and cache bindings' source from it.
            /// </summary>
            internal DisenadorDetallePage root;

            internal object LoadDataTemplate()
            {
                var foto = new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    LoadingPlaceholder = "nodisponible_v.jpg"
                };
                // Row 0 is the grid's only row, a star row, so the image fills the cell's height.
                Grid.SetRow(foto, 0);
                foto.SetBinding(CachedImage.SourceProperty, "Item.Foto");
                // The margin binds to Index, not to the item, so each item's context must expose
                // both Index and Item. The page's converter turns that position into a Thickness.
                foto.SetBinding(View.MarginProperty, new Binding("Index", converter: (IValueConverter)root.Resources["ItemIndexToMarginConverter"]));
                // With source set to the page, the path runs through the page's BindingContext, so
                // every photo shares one height rather than having one per item.
                foto.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeightRequest", source: root));
                foto.SetBinding(CachedImage.CacheDurationProperty, new Binding("BindingContext.ImageCacheDuration", source: root));

                // The bottom margin of 10 puts the gap between rows.
                var grid = new Grid { Margin = new Thickness(0, 0, 0, 10) };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.Children.Add(foto);
                return grid;
            }
        }

        /// <summary>
        /// The header of a day of the agenda: the group key as a date.
        /// </summary>
        private sealed class CitaGroupHeaderTemplateLoader
        {
            internal DisenadorDetallePage root;

            internal object LoadDataTemplate()
            {
                var fecha = new Label { Style = (Style)Application.Current.Resources["DisenadorCitaFechaLabelStyle"] };
                // Binding to Key means each header's context is a group whose key is a date. The
                // style comes from application resources but the converter from the page's
                // resources, so a missing key in either throws when loading.
                fecha.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)root.Resources["DateTimeToEventDateFormatConverter"]));

                var layout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(20, 20, 10, 20),
                    BackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"]
                };
                layout.Children.Add(fecha);
                // Wrapped in a ViewCell, unlike the photo loader, which returns its bare grid.
                return new ViewCell { View = layout };
            }
        }

        /// <summary>
        /// An appointment of the agenda.
        /// </summary>
        private sealed class CitaTemplateLoader
        {
            internal DisenadorDetallePage root;

            /// <summary>
            /// Reads the application's resources, not the page's, so this loader never uses root.
            /// </summary>
            ResourceDictionary Resources => Application.Current.Resources;

            internal object LoadDataTemplate()
            {
                // These keys are the application's; a missing key throws KeyNotFoundException when
                // the template is loaded.
                Color backgroundColor = (Color)Resources["PageBackgroundColor"];
                Style timeStyle = (Style)Resources["DisenadorCitaTituloLabelStyle"];
                Style placeStyle = (Style)Resources["DisenadorCitaLugarLabelStyle"];

                var grid = new Grid
                {
                    BackgroundColor = backgroundColor,
                    Margin = new Thickness(20, 10),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    }
                };

                // Sits in the Auto column, which is as wide as the hour text; the star column
                // takes the rest of the width.
                var hour = new Label
                {
                    Style = timeStyle,
                    Margin = new Thickness(0, 0, 10, 0),
                };
                hour.SetBinding(Label.TextProperty, new Binding("Hora"));

                var title = new Label
                {
                    Style = timeStyle,
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                title.SetBinding(Label.TextProperty, new Binding("Titulo"));

                var place = new Label
                {
                    Style = placeStyle,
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

                // Title goes in row 1 and place in row 0, so the place shows above the title. The
                // Auto row fits the place and the star row gets the remaining height.
                rightGrid.Children.Add(title, 0, 1);
                rightGrid.Children.Add(place, 0, 0);

                // The outer grid defines no rows, so hour and rightGrid share its single implicit
                // row.
                grid.Children.Add(hour, 0, 0);
                grid.Children.Add(rightGrid, 1, 0);

                return new ViewCell
                {
                    View = grid
                };
            }
        }
    }
}
