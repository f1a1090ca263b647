/*
 * Builds in code the view for one entry in a list of designers: an image on top and a 30-unit
 * footer row holding the name label and a tappable favourite icon. LoadDataTemplate creates the
 * view tree and binds it to each entry's own binding context (its Item and Index) and to the
 * element named "page" on the root page. The two private helpers search only root, then, for
 * resources, the current application.
 */
using FFImageLoading.Forms;
using ObleNor.Base;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ObleNor.Views
{
	public partial class DisenadoresPage : ViewPageBase
	{
		private sealed partial class DisenadorMBFWMTopTemplate
		{
			/// <summary>
			/// Must be set before LoadDataTemplate runs. If it is null, OfType drops it, so "page"
			/// resolves to null and resources come only from the application.
			/// </summary>
			internal DisenadoresPage root;

			/// <summary>
			/// A new one-element array is built on each access.
			/// </summary>
			object[] parentValues => new object[] { root };

			internal object LoadDataTemplate()
			{
				var page = ResolveReference("page");

				var grid = new Grid
				{
					Margin = new Thickness(0d, 0d, 0d, 10d)
				};
				// Each created view gets its own name scope, separate from the page's.
				NameScope.SetNameScope(grid, new NameScope());
				// Row 0 takes the remaining height and row 1 is a fixed 30 units for the footer.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30d) });

				var cachedImage = new CachedImage
				{
					VerticalOptions = LayoutOptions.Start,
					Aspect = Aspect.AspectFit,
					LoadingPlaceholder = "nodisponible_v.jpg"
				};
				Grid.SetRow(cachedImage, 0);
				cachedImage.SetBinding(CachedImage.SourceProperty, "Item.Boceto");
				cachedImage.SetBinding(View.MarginProperty, new Binding("Index", converter: (IValueConverter)ResolveStaticResource("ItemIndexToMarginConverter")));
				// Height and cache duration come from the page's binding context, so every entry
				// shares the same values.
				cachedImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("BindingContext.ImageHeightRequest", source: page));
				cachedImage.SetBinding(CachedImage.CacheDurationProperty, new Binding("BindingContext.ImageCacheDuration", source: page));
				grid.Children.Add(cachedImage);

				var footer = new Grid();
				Grid.SetRow(footer, 1);
				footer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				footer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var label = new Label();
				label.SetBinding(Label.TextProperty, new Binding("Item", converter: (IValueConverter)ResolveStaticResource("DisenadorNombreCompletoConverter")));
				label.Style = (Style)ResolveStaticResource("DisenadorNombreMiniLabelStyle");
				Grid.SetColumn(label, 0);
				label.Margin = new Thickness(10d, 0d, 0d, 0d);
				footer.Children.Add(label);

				var image = new Image();
				image.SetBinding(Image.SourceProperty, new Binding("Item.ID", converter: (IValueConverter)ResolveStaticResource("DisenadorFavoritoToImageConverter")));
				Grid.SetColumn(image, 1);
				image.HorizontalOptions = LayoutOptions.End;
				image.Margin = new Thickness(0d, 0d, 5d, 0d);
				image.HeightRequest = 20d;

				var tapGestureRecognizer = new TapGestureRecognizer();
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FavoritoCommand", source: page));
				// "." passes the entry's whole binding context to the command, not just Item.
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				image.GestureRecognizers.Add(tapGestureRecognizer);
				footer.Children.Add(image);

				grid.Children.Add(footer);
				return grid;
			}

			private object ResolveReference(string name)
			{
				// The first scope holding the name wins; with no match the result is null.
				foreach (var value in parentValues.OfType<BindableObject>())
				{
					var scope = NameScope.GetNameScope(value);
					var found = scope?.FindByName(name);
					if (found != null)
						return found;
				}
				return null;
			}

			private object ResolveStaticResource(string key)
			{
				// Root's own resources are checked before the application's; a key found in
				// neither yields null, and the casts above then pass null.
				foreach (var value in parentValues.OfType<VisualElement>())
				{
					if (value.Resources != null && value.Resources.TryGetValue(key, out var resource))
						return resource;
				}
				var application = Application.Current;
				if (application?.Resources != null && application.Resources.TryGetValue(key, out var applicationResource))
					return applicationResource;
				return null;
			}
		}
	}
}
