using ObleNor.Base;
using ObleNor.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfiguracionPage : ViewPageBase
    {
        INavigationService _navigationService;

        /// <summary>
        /// First Constructor
        /// </summary>
        public ConfiguracionPage()
        {
            InitializeComponent();
            // Resolved once here; if it comes back null, back presses do nothing.
            _navigationService = LocatorBase.Resolve<INavigationService>();
        }

        /// <summary>
        /// When back button is pressed
        /// </summary>
        /// <returns>The back button pressed.</returns>
        protected override bool OnBackButtonPressed()
        {
            _navigationService?.NavigateToMain();
            // Returning true marks the back press as handled, so the default pop never runs and
            // back always goes to the main screen instead.
            return true;
        }

    }
}
