/*
 * Code-behind of a XAML-compiled page whose constructor only loads its markup.
 */
using ObleNor.Base;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SinConexionPage : ViewPageBase
    {
        public SinConexionPage()
        {
            InitializeComponent();
        }
    }
}
