/*
 * Code-behind for a content view; its constructor loads the view's compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views.Templates {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadorItemTemplate : ContentView {
        public DisenadorItemTemplate () {
            InitializeComponent ();
        }
    }
}
