/*
 * Xamarin.Forms view whose layout comes wholly from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmtyFavoritosView : ContentView
	{
		public EmtyFavoritosView()
		{
			// Loads the XAML-declared content; named elements are null before this runs.
			InitializeComponent();
		}
	}
}
