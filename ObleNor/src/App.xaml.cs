/*
 * Sets up the app's dependency container with the given platform module, initializes XAML and the
 * flow list control, sets the language, then shows the main page. Static members give layout
 * heights computed from the device width and a database resolved once from the container.
 * Registration must come before anything resolves a service.
 */
using System;
using System.Globalization;

using ObleNor.Base;
using ObleNor.Models;
using ObleNor.Services;
using ObleNor.Views;

using Autofac.Core;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor
{
    public partial class App : Application
    {
        #region Properties
        private static bool _mock = false;

        private static WELRILIODatabase database;

        public static bool Mock => _mock;

        public static double ImageGalleryHeightRequest
        {
            // The height is three quarters of the width, so a width of 400 gives 400 / 2 * 3 / 2 =
            // 300.
            get => LocatorBase.Resolve<IDeviceService>().GetDeviceSize().Width / 2 * 3 / 2;
        }

        public static double ImagePortadaHeightRequest
        {
            get => LocatorBase.Resolve<IDeviceService>().GetDeviceSize().Width / 2;
        }

        public static double VideoCollectionHeightRequest
        {
            // Gives a 16:9 height for the full width, so a width of 400 gives 225.
            get => LocatorBase.Resolve<IDeviceService>().GetDeviceSize().Width * 9 / 16;
        }

        public static int IntervalPublicidadMiliseconds => 5000;

        public static TimeSpan ImageCacheDuration => TimeSpan.FromMinutes(1);

        public static WELRILIODatabase Database
        {
            get
            {
                // Resolved from the container on first access and then reused.
                if (database == null)
                {
                    database = LocatorBase.Resolve<WELRILIODatabase>();
                }

                return database;
            }
        }
        #endregion

        public App(IModule platformModule)
        {
            _mock = false;
            // This runs first because SetLanguage and the static properties resolve services from
            // the container.
            LocatorBase.Register(platformModule, _mock);

            InitializeComponent();
            DLToolkit.Forms.Controls.FlowListView.Init();

            SetLanguage();

            MainPage = new MainPage();
        }

        private void SetLanguage()
        {
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                IGlobalizationService globalizationService = LocatorBase.Resolve<IGlobalizationService>();
                // Only two cultures are possible: English when the setting is true, otherwise
                // Spanish.
                CultureInfo cultureInfo = Config.Settings.Current.IsNotSpanish ? new CultureInfo("en") : new CultureInfo("es");

                ObleNor.Resources.AppResources.Culture = cultureInfo;
                globalizationService.SetLocale(cultureInfo);
            }
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
