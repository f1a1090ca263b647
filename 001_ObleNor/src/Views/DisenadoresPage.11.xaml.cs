namespace ObleNor.Views {
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadoresPage : ObleNor.Base.ViewPageBase {
    }
}
