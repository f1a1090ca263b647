/*
 * Builds in code the view for one designer cell in a list on DisenadoresPage: a two-row grid with
 * a sketch image on top and a footer holding the designer's name and a tappable favourite icon.
 * Item values come from the cell's own binding context. Image height, cache duration and the
 * favourite command come from the page's view model, reached through root, which LoadDataTemplate
 * dereferences and so must be set first.
 */
using System;
using System.Runtime.CompilerServices;
using Autofac;
using FFImageLoading.Forms;
using ObleNor.Base;
using ObleNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObleNor.ViewModels;
using ObleNor.Views.Templates;
using Xam.Plugin.TabView;
using DLToolkit.Forms.Controls;

namespace ObleNor.Views
{
	public partial class DisenadoresPage : ViewPageBase
	{
		private sealed class DisenadorSAMSUNGEGOBottomTemplate
		{
			internal DisenadoresPage root;

			/// <summary>
			/// Builds one list cell. Its bindings are relative to the cell's own context ("Item",
			/// "Index"), while the page's view model is reached through source: root.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var itemGrid = new Grid {
					Margin = new Thickness (0, 0, 0, 10)
				};
				itemGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
				// The image row takes the remaining height, and the footer row is fixed at 30
				// units.
				itemGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (30) });

				var bocetoImage = new CachedImage {
					VerticalOptions = LayoutOptions.Start,
					Aspect = Aspect.AspectFit,
					LoadingPlaceholder = "nodisponible_v.jpg"
				};
				Grid.SetRow (bocetoImage, 0);
				bocetoImage.SetBinding (CachedImage.SourceProperty, "Item.Boceto");
				// The margin depends on the item's position, converted from Index by a page
				// resource.
				bocetoImage.SetBinding (View.MarginProperty,
					new Binding ("Index", converter: (IValueConverter)root.GetStaticResource ("ItemIndexToMarginConverter")));
				bocetoImage.SetBinding (VisualElement.HeightRequestProperty,
					new Binding ("BindingContext.ImageHeightRequest", source: root));
				bocetoImage.SetBinding (CachedImage.CacheDurationProperty, new Binding ("BindingContext.ImageCacheDuration", source: root));
				itemGrid.Children.Add (bocetoImage);

				var footerGrid = new Grid ();
				Grid.SetRow (footerGrid, 1);
				footerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				footerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });

				var nombreLabel = new Label {
					Style = (Style)root.GetStaticResource ("DisenadorNombreMiniLabelStyle"),
					Margin = new Thickness (10, 0, 0, 0)
				};
				// Binds the whole item, so the converter builds the name from the item itself
				// rather than from one property.
				nombreLabel.SetBinding (Label.TextProperty,
					new Binding ("Item", converter: (IValueConverter)root.GetStaticResource ("DisenadorNombreCompletoConverter")));
				Grid.SetColumn (nombreLabel, 0);
				footerGrid.Children.Add (nombreLabel);

				var favoritoImage = new Image {
					HorizontalOptions = LayoutOptions.End,
					Margin = new Thickness (0, 0, 5, 0),
					HeightRequest = 20
				};
				// The icon is chosen from the item's ID by a converter.
				favoritoImage.SetBinding (Image.SourceProperty,
					new Binding ("Item.ID", converter: (IValueConverter)root.GetStaticResource ("DisenadorFavoritoToImageConverter")));
				Grid.SetColumn (favoritoImage, 1);

				var favoritoTap = new TapGestureRecognizer ();
				favoritoTap.SetBinding (TapGestureRecognizer.CommandProperty,
					new Binding ("BindingContext.FavoritoCommand", source: root));
				// "." passes the cell's whole binding context, not only Item, as the command
				// parameter.
				favoritoTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, ".");
				favoritoImage.GestureRecognizers.Add (favoritoTap);
				footerGrid.Children.Add (favoritoImage);

				itemGrid.Children.Add (footerGrid);

				return itemGrid;
			}
		}
	}
}
