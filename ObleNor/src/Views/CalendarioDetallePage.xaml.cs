/*
 * Code-behind for a Xamarin.Forms page whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarioDetallePage : ContentPage
    {
		public CalendarioDetallePage()
        {
            // Loads the XAML-declared controls, which don't exist before this call.
            InitializeComponent();
        }
	}
}
