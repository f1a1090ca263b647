/*
 * Builds in code the view for one designer entry: a two-row grid with a sketch image on top and a
 * footer holding the name and a favorite icon whose tap runs the page's command. Item-level
 * bindings read the entry's own binding context (Item, Index), while sizing, caching and the
 * command are bound to the element named "page". Both FindByName and FindResource search through
 * root, so root must be set before LoadDataTemplate runs.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using FFImageLoading.Forms;
using ObleNor.Base;

namespace ObleNor.Views
{
	public partial class DisenadoresPage : ViewPageBase
	{

		private sealed partial class DisenadorOFFTopTemplate
		{
			/// <summary>
			/// Only parent searched for names and resources; if it is null, every name lookup fails
			/// with KeyNotFoundException.
			/// </summary>
			internal DisenadoresPage root;

			/// <summary>
			/// A new array is built on each access; its order is the lookup order.
			/// </summary>
			object[] parentValues => new object[] { root };

			internal object LoadDataTemplate ()
			{
				// Throws if root's name scope has no "page". It is the binding source below, so
				// those paths read the page's BindingContext rather than the item's.
				var page = FindByName ("page");

				Grid itemGrid = new Grid ();
				NameScope.SetNameScope (itemGrid, new NameScope ());
				itemGrid.Margin = new Thickness (0d, 0d, 0d, 10d);
				// Row 0 takes all height left after the fixed 30-unit footer row.
				itemGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1d, GridUnitType.Star) });
				itemGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (30d) });

				CachedImage sketchImage = new CachedImage ();
				Grid.SetRow (sketchImage, 0);
				sketchImage.VerticalOptions = LayoutOptions.Start;
				sketchImage.SetBinding (CachedImage.SourceProperty, new Binding ("Item.Boceto"));
				sketchImage.Aspect = Aspect.AspectFit;
				// The margin comes from the entry's Index through the converter, so it can differ
				// per position.
				sketchImage.SetBinding (View.MarginProperty, new Binding ("Index", converter: (IValueConverter)FindResource ("ItemIndexToMarginConverter")));
				// Every entry binds to the same page value, so all sketches share one height.
				sketchImage.SetBinding (VisualElement.HeightRequestProperty, new Binding ("BindingContext.ImageHeightRequest", source: page));
				sketchImage.LoadingPlaceholder = "nodisponible_v.jpg";
				sketchImage.SetBinding (CachedImage.CacheDurationProperty, new Binding ("BindingContext.ImageCacheDuration", source: page));
				itemGrid.Children.Add (sketchImage);

				Grid footerGrid = new Grid ();
				Grid.SetRow (footerGrid, 1);
				footerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1d, GridUnitType.Star) });
				footerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });

				Label nameLabel = new Label ();
				nameLabel.SetBinding (Label.TextProperty, new Binding ("Item", converter: (IValueConverter)FindResource ("DisenadorNombreCompletoConverter")));
				nameLabel.Style = (Style)FindResource ("DisenadorNombreMiniLabelStyle");
				Grid.SetColumn (nameLabel, 0);
				nameLabel.Margin = new Thickness (10d, 0d, 0d, 0d);
				footerGrid.Children.Add (nameLabel);

				Image favoriteImage = new Image ();
				favoriteImage.SetBinding (Image.SourceProperty, new Binding ("Item.ID", converter: (IValueConverter)FindResource ("DisenadorFavoritoToImageConverter")));
				Grid.SetColumn (favoriteImage, 1);
				favoriteImage.HorizontalOptions = LayoutOptions.End;
				favoriteImage.Margin = new Thickness (0d, 0d, 5d, 0d);
				favoriteImage.HeightRequest = 20d;

				TapGestureRecognizer favoriteTap = new TapGestureRecognizer ();
				favoriteTap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.FavoritoCommand", source: page));
				// "." passes the entry's whole binding context as the command parameter.
				favoriteTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
				favoriteImage.GestureRecognizers.Add (favoriteTap);
				footerGrid.Children.Add (favoriteImage);

				itemGrid.Children.Add (footerGrid);
				return itemGrid;
			}

			/// <summary>
			/// Returns the first non-null match across parent name scopes, skipping parents that
			/// are not bindable.
			/// </summary>
			object FindByName (string name)
			{
				foreach (var parent in parentValues) {
					var bindable = parent as BindableObject;
					if (bindable == null)
						continue;
					var scope = NameScope.GetNameScope (bindable);
					var found = scope?.FindByName (name);
					if (found != null)
						return found;
				}
				throw new KeyNotFoundException ("Can not find the object referenced by `" + name + "`");
			}

			/// <summary>
			/// Element resources win over application resources. Results are cast by callers, so a
			/// wrong resource type throws at build time.
			/// </summary>
			object FindResource (string key)
			{
				foreach (var parent in parentValues) {
					var element = parent as VisualElement;
					object value;
					if (element != null && element.Resources != null && element.Resources.TryGetValue (key, out value))
						return value;
				}
				object appValue;
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out appValue))
					return appValue;
				throw new KeyNotFoundException ("StaticResource not found for key " + key);
			}
		}
	}
}
