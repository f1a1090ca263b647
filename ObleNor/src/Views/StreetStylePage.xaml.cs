/*
 * Resolves a navigation service when the page is built and sends the hardware back button to the
 * main page.
 */
using ObleNor.Base;
using ObleNor.Services;
using Xamarin.Forms.Xaml;
namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StreetStylePage : ViewPageBase
    {
        INavigationService _navigationService;
        public StreetStylePage()
        {
            InitializeComponent();
            _navigationService = LocatorBase.Resolve<INavigationService>();
        }

        protected override bool OnBackButtonPressed()
        {
            _navigationService?.NavigateToMain();
            // Returning true consumes the back press, so the default navigation never runs, even
            // when the service is null.
            return true;
        }
    }
}
