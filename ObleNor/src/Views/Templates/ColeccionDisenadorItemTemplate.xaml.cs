/*
 * Code-behind for a content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views.Templates {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColeccionDisenadorItemTemplate : ContentView {
        public ColeccionDisenadorItemTemplate () {
            InitializeComponent ();
        }
    }
}
