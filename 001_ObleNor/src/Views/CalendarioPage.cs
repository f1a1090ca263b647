using ObleNor.Base;
using ObleNor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarioPage : ViewPageBase
    {
        /// <summary>
        /// Runtime loading path, so field assignments here must match the x:Name values in the
        /// layout.
        /// </summary>
        private void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ObleNor.Views.CalendarioPage));
            // FindByName resolves only after LoadFromXaml has built the tree and registered names;
            // called earlier it finds nothing and the fields stay unset.
            page = Xamarin.Forms.NameScopeExtensions.FindByName<global::ObleNor.Base.ViewPageBase>(this, "page");
            TabViewCalendario = Xamarin.Forms.NameScopeExtensions.FindByName<global::Xam.Plugin.TabView.TabViewControl>(this, "TabViewCalendario");
        }
    }
}
