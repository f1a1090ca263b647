/*
 * Xamarin.Forms page that sends the hardware back button to the main view, using a navigation
 * service resolved when the page is built.
 */
using ObleNor.Base;
using ObleNor.Config;
using ObleNor.Converters;
using ObleNor.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavoritosPage : ViewPageBase

    {
        private INavigationService _navigationService;

        public FavoritosPage()
        {
            InitializeComponent();
            _navigationService = LocatorBase.Resolve<INavigationService>();
        }

        protected override bool OnBackButtonPressed()
        {
            // If no service was resolved, the press is still swallowed and nothing happens.
            _navigationService?.NavigateToMain();
            // Returning true marks the press handled, so the default page pop does not run.
            return true;
        }
    }
}
