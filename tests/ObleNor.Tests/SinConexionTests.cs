/*
 * With connectivity replaced by a source that always reports offline, checks that opening a
 * designer, a news item or a language change, and going back from Configuración, each show the
 * no-connection page. Both tests reset CrossConnectivity.Current to null in finally; the first one
 * also sets the language back to Spanish.
 */
using Android.App;
using ObleNor.Base;
using ObleNor.Config;
using ObleNor.Services;
using ObleNor.ViewModels;
using ObleNor.Views;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xunit;

namespace ObleNor.Tests
{
    public class SinConexionTests
    {
        /// <summary>
        /// IsConnected is always false, so any connection check made through
        /// CrossConnectivity.Current fails.
        /// </summary>
        sealed class Offline : IConnectivity
        {
            public bool IsConnected => false;
        }

        [Fact]
        public void WithNoConnectionADesignerANewsItemAndALanguageShowTheSinConexionPage()
        {
            Phone.Start();
            try
            {
                CrossConnectivity.Current = new Offline();
                StandInDevice.Tap("Adrián");
                Phone.Page<SinConexionPage>();
                // A caller that awaits the navigation sees it complete.
                Assert.True(StandInDevice.Invoke(() => LocatorBase.Resolve<INavigationService>().NavigateToAsync<DisenadorDetalleViewModel>(1L)).Wait(5000));

                // Connectivity is reset to null so that the news list can load before the test
                // goes offline again.
                CrossConnectivity.Current = null;
                StandInDevice.Enter("menu");
                StandInDevice.Tap("Noticias");
                StandInDevice.WaitForText("Abre la semana");
                CrossConnectivity.Current = new Offline();
                StandInDevice.Tap("Abre la semana");
                Phone.Page<SinConexionPage>();

                ConfiguracionTests.OpenConfiguracion("Configuración");
                // "(off)" is the language switch; with no connection it must lead to the
                // no-connection page.
                StandInDevice.Tap("(off)");
                Phone.Page<SinConexionPage>();
            }
            finally
            {
                CrossConnectivity.Current = null;
                // The language is set back on the UI thread, since a tap above may have changed
                // it.
                StandInDevice.Invoke(() => Settings.Current.IsNotSpanish = false);
            }
        }

        [Fact]
        public void WithNoConnectionBackFromConfiguracionShowsTheSinConexionPage()
        {
            Phone.Start();
            ConfiguracionTests.OpenConfiguracion("Configuración");
            try
            {
                CrossConnectivity.Current = new Offline();
                // Going back from Configuración while offline must land on the no-connection page,
                // not on the previous page.
                StandInDevice.Enter("back");
                Phone.Page<SinConexionPage>();
                StandInDevice.WaitForText("Sin conexión");
            }
            finally
            {
                CrossConnectivity.Current = null;
            }
        }
    }
}
