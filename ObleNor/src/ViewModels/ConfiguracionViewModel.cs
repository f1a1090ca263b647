/*
 * Backs a settings page that switches the app between Spanish and English and opens two
 * legal-document links. The language toggle applies the culture to resources and to the
 * globalization service, persists it in Settings, and then rebuilds or redirects the main page.
 * The link URLs and their ready flags come from one Informacion record that is fetched
 * asynchronously at construction. Until that record arrives, the open command does nothing.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Resources;
using ObleNor.Services;
using ObleNor.Views;
using Xamarin.Forms;
using ObleNor.Config;
using Plugin.Connectivity;

namespace ObleNor.ViewModels
{
    class ConfiguracionViewModel : BaseViewModel
    {
        /// <summary>
        /// Null when the current main page is not a MainPage.
        /// </summary>
        MainPage RootPage => Application.Current.MainPage as MainPage;

        readonly IGlobalizationService _globalizationService;
        readonly IDataStore<Informacion> _dataStoreInformacionService;

        /// <summary>
        /// Both stay null until GetInformacion finishes with a record, and OpenURLCommand checks
        /// them before building a Uri.
        /// </summary>
        string _urlAvisoLegal = null;
        string _urlPoliticaPrivacidad = null;

        bool _isAvisoLegalReady;
        public bool IsAvisoLegalReady
        {
            get { return _isAvisoLegalReady; }
            set
            {
                _isAvisoLegalReady = value;
                OnPropertyChanged(nameof(IsAvisoLegalReady));
            }
        }

        bool _isPoliticaPrivacidadReady;
        public bool IsPoliticaPrivacidadReady
        {
            get { return _isPoliticaPrivacidadReady; }
            set
            {
                _isPoliticaPrivacidadReady = value;
                OnPropertyChanged(nameof(IsPoliticaPrivacidadReady));
            }
        }

        bool _isNotSpanish;
        public bool IsNotSpanish
        {
            get => _isNotSpanish;
            set
            {
                _isNotSpanish = value;

                // The work runs only when the value differs from the persisted setting, so the
                // constructor's initial assignment from Settings only raises notifications. The
                // culture and setting are stored before a new MainPage is built, so pages created
                // afterwards use the new culture. Without a connection, the app instead navigates
                // to the SinConexion menu item.
                if (value != Settings.Current.IsNotSpanish)
                {
                    var culture = value ? new CultureInfo("en") : new CultureInfo("es");
                    AppResources.Culture = culture;
                    _globalizationService.SetLocale(culture);
                    Settings.Current.IsNotSpanish = value;

                    if (!CrossConnectivity.Current.IsConnected)
                        RootPage.NavigateFromMenu(MenuItemType.SinConexion);
                    else
                        Application.Current.MainPage = new MainPage();
                }

                OnPropertyChanged(nameof(IsNotSpanish));
                OnPropertyChanged(nameof(Language));
            }
        }

        /// <summary>
        /// Yields LANG_ES when IsNotSpanish is true and LANG_EN otherwise. It has no field of its
        /// own, so the IsNotSpanish setter raises its change notification.
        /// </summary>
        public string Language => IsNotSpanish ? AppResources.LANG_ES : AppResources.LANG_EN;


        #region COMMANDS

        ICommand _openURLCommand;
        public ICommand OpenURLCommand => _openURLCommand ?? (_openURLCommand = new Command(param =>
        {
            // The parameter is turned into a string key. Values other than the two cases are
            // ignored, and so are taps that come before the matching URL has loaded.
            switch (param.ToString())
            {
                case "AVISOLEGAL":
                    if (!string.IsNullOrEmpty(_urlAvisoLegal))
                        Device.OpenUri(new Uri(_urlAvisoLegal));
                    break;
                case "POLITICAPRIVACIDAD":
                    if (!string.IsNullOrEmpty(_urlPoliticaPrivacidad))
                        Device.OpenUri(new Uri(_urlPoliticaPrivacidad));
                    break;
            }
        }));

        #endregion


        public ConfiguracionViewModel(IGlobalizationService globalizationService, IDataStore<Informacion> dataStoreInformacionService)
        {
            _globalizationService = globalizationService;
            _dataStoreInformacionService = dataStoreInformacionService;

            IsNotSpanish = Settings.Current.IsNotSpanish;

            GetInformacion();
        }

        async void GetInformacion()
        {
            try
            {
                // Key 0 is passed to the store. A null result leaves both URLs null and both ready
                // flags false, and any exception is swallowed.
                var informacion = await _dataStoreInformacionService.GetItemAsync(0);

                if (informacion != null)
                {
                    _urlAvisoLegal = informacion.UrlAvisoLegal;
                    _urlPoliticaPrivacidad = informacion.UrlPoliticaPrivacidad;

                    // The ready flags let the view enable each link only when its URL is
                    // non-empty.
                    IsAvisoLegalReady = !string.IsNullOrEmpty(_urlAvisoLegal);
                    IsPoliticaPrivacidadReady = !string.IsNullOrEmpty(_urlPoliticaPrivacidad);
                }
            }
            catch
            {
            }
        }
    }
}
