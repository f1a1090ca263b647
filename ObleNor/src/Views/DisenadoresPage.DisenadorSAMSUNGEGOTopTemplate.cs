/*
 * Builds in code the visual for one designer cell: a grid whose top row shows the sketch image and
 * whose 30-unit bottom row holds the designer's name and a bookmark icon. Each cell binds to a
 * context exposing Item and Index, while image height, cache duration and the favourite command
 * come from the page's own BindingContext through root. Resources are looked up on root, so root
 * must be assigned before LoadDataTemplate runs.
 */
using System;

using FFImageLoading.Forms;
using Xamarin.Forms;

using ObleNor.Base;

namespace ObleNor.Views
{
	public partial class DisenadoresPage : ViewPageBase
	{
		private sealed class DisenadorSAMSUNGEGOTopTemplate
		{
			/// <summary>
			/// Owning page; it supplies static resources and the view model shared by all cells.
			/// </summary>
			internal DisenadoresPage root;

			internal object LoadDataTemplate()
			{
				var grid = new Grid
				{
					Margin = new Thickness(0, 0, 0, 10)
				};
				// Star height lets the image row take whatever height remains after the fixed
				// 30-unit footer.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

				var boceto = new CachedImage
				{
					Aspect = Aspect.AspectFit,
					LoadingPlaceholder = "nodisponible_v.jpg"
				};
				Grid.SetRow(boceto, 0);
				boceto.SetBinding(CachedImage.SourceProperty, new Binding("Item.Boceto"));
				// Margin depends on the cell's position, converted from Index.
				boceto.SetBinding(View.MarginProperty, new Binding("Index")
				{
					Converter = (IValueConverter)root.GetStaticResource("ItemIndexToMarginConverter")
				});
				// Source is the page, not the cell, so every cell shares one height and one cache
				// duration.
				boceto.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeightRequest", source: root));
				boceto.SetBinding(CachedImage.CacheDurationProperty, new Binding("BindingContext.ImageCacheDuration", source: root));
				grid.Children.Add(boceto);

				var footerGrid = new Grid();
				Grid.SetRow(footerGrid, 1);
				footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var lblDesignerName = new Label
				{
					Style = (Style)root.GetStaticResource("DisenadorNombreMiniLabelStyle"),
					Margin = new Thickness(10, 0, 0, 0)
				};
				lblDesignerName.SetBinding(Label.TextProperty, new Binding("Item")
				{
					Converter = (IValueConverter)root.GetStaticResource("DisenadorNombreCompletoConverter")
				});
				Grid.SetColumn(lblDesignerName, 0);
				footerGrid.Children.Add(lblDesignerName);

				var imageBookmark = new Image
				{
					HorizontalOptions = LayoutOptions.End,
					Margin = new Thickness(0, 0, 5, 0),
					HeightRequest = 20
				};
				// Icon is chosen from the item's ID alone.
				imageBookmark.SetBinding(Image.SourceProperty, new Binding("Item.ID")
				{
					Converter = (IValueConverter)root.GetStaticResource("DisenadorFavoritoToImageConverter")
				});
				Grid.SetColumn(imageBookmark, 1);

				var imageBookmarkGesture = new TapGestureRecognizer();
				imageBookmarkGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FavoritoCommand", source: root));
				// "." sends the whole cell context, not just Item, as the command parameter.
				imageBookmarkGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				imageBookmark.GestureRecognizers.Add(imageBookmarkGesture);
				footerGrid.Children.Add(imageBookmark);

				grid.Children.Add(footerGrid);
				return grid;
			}
		}
	}
}
