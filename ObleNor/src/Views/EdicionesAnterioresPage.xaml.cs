/*
 * Xamarin.Forms page whose back button goes to the main page through a navigation service resolved
 * at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObleNor.Base;
using ObleNor.Services;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EdicionesAnterioresPage : ViewPageBase
    {
        private INavigationService _navigationService = null;

        public EdicionesAnterioresPage()
        {
            InitializeComponent();
            
            _navigationService = LocatorBase.Resolve<INavigationService>();
        }

        protected override bool OnBackButtonPressed()
        {
            _navigationService?.NavigateToMain();

            // Returning true marks the press handled, suppressing the default back navigation.
            return true;
        }

    }
}
