/*
 * Xamarin.Forms page deriving from ViewPageBase, whose constructor only builds its XAML-compiled
 * layout.
 */
using ObleNor.Base;
using ObleNor.Config;
using ObleNor.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NoticiaDetallePage : ViewPageBase
	{
        public NoticiaDetallePage ()
		{
			// Creates the controls declared in XAML; without this call the page shows nothing.
			InitializeComponent ();
		}
	}
}
