/*
 * Xamarin.Forms page that resolves a navigation service when constructed and turns the hardware
 * back button into a jump to the main view.
 */
using ObleNor.Base;
using ObleNor.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoticiasPage : ViewPageBase

    {
        INavigationService _navigationService;

        public NoticiasPage()
        {
            InitializeComponent();

            _navigationService = LocatorBase.Resolve<INavigationService>();
        }

        protected override bool OnBackButtonPressed()
        {
            _navigationService?.NavigateToMain();

            // Returning true marks the press as handled, so the default back navigation never
            // runs, even when the service is null.
            return true;
        }
    }
}
