/*
 * Part of the calendar page: nested loader classes that each hand back one list cell or
 * group-header view built by the page, and a runtime initialiser that loads the page's XAML and
 * binds two named elements to fields. Each loader reaches its page through root, which must be
 * assigned before LoadDataTemplate is called. The three header loaders create fresh content from
 * the page's templates on every call, so each header gets its own view.
 */
using ObleNor.Base;
using ObleNor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    public partial class CalendarioPage : ViewPageBase
    {
        private ViewPageBase page;
        private Xam.Plugin.TabView.TabViewControl TabViewCalendario;

        /// <summary>
        /// The loaders of the list templates: each builds its cell with the page's template method.
        /// </summary>
        private class TemplateLoader
        {
            internal CalendarioPage root;
        }

        private sealed class CitaDisenadorTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        private sealed class CitaTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => root.CreateCitaCell();
        }

        private sealed class PrincipalGroupHeaderTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => root.PrimerGrupoCabeceraTemplate.CreateContent();
        }

        private sealed class OffGroupHeaderTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => root.SegundoGrupoCabeceraTemplate.CreateContent();
        }

        private sealed class EgoGroupHeaderTemplateLoader : TemplateLoader
        {
            internal object LoadDataTemplate() => root.TercerGrupoCabeceraTemplate.CreateContent();
        }

        private void __InitComponentRuntime()
        {
            // Names are registered only once the XAML is loaded, so the two lookups below must
            // come after this call.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ObleNor.Views.CalendarioPage));
            page = Xamarin.Forms.NameScopeExtensions.FindByName<global::ObleNor.Base.ViewPageBase>(this, "page");
            TabViewCalendario = Xamarin.Forms.NameScopeExtensions.FindByName<global::Xam.Plugin.TabView.TabViewControl>(this, "TabViewCalendario");
        }
    }
}
