namespace ObleNor.Views {
    using Base;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    [XamlFilePath("Views\\DisenadoresPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DisenadoresPage : ViewPageBase {
    }
}
