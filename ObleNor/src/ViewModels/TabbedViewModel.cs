/*
 * Has no state or commands; only an empty constructor is defined.
 */
using Autofac;
using ObleNor.Services;
using ObleNor.Views;
using Xam.Plugin.TabView;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    class TabbedViewModel : BaseViewModel
    {
        public TabbedViewModel()
        {
        }
    }
}
