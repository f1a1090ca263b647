/*
 * Code-behind for a XAML page compiled at build time, deriving from ViewPageBase.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObleNor.Base;
using ObleNor.ViewModels;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FotoCompletaPage : ViewPageBase
	{
		public FotoCompletaPage()
		{
			// Elements declared in the XAML exist only after this call.
			InitializeComponent ();
		}
	}
}
