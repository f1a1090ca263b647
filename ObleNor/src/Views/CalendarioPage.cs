/*
 * Calendar page that logs a "screen_view" analytics event on each tab switch and sends the back
 * button to the main page instead of default back navigation.
 */
using ObleNor.Base;
using ObleNor.Services;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    /// <summary>
    /// Página que muestra el calendario
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarioPage : ViewPageBase
    {
        #region Atributos
        private INavigationService _navigationService;
        #endregion

        #region Constructor
        public CalendarioPage()
        {
            InitializeComponent();

            _navigationService = LocatorBase.Resolve<INavigationService>();
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Runs for any property change on the tab view, but only changes to SelectedTabIndex are
        /// logged.
        /// </summary>
        private void TabViewControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTabIndex")
            {
                LocatorBase.Resolve<IAnalyticsService>().LogEvent("screen_view");
            }
        }
        #endregion Eventos

        #region Metodos

        protected override bool OnBackButtonPressed()
        {
            _navigationService?.NavigateToMain();

            // Returning true marks the press as handled, so default back navigation never runs,
            // even when the navigation service is null.
            return true;
        }

        #endregion Metodos
    }
}
