using Android.App;
using ObleNor.Config;
using ObleNor.Views;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xunit;

namespace ObleNor.Tests
{
    public class SinConexionTests
    {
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

                CrossConnectivity.Current = null;
                StandInDevice.Enter("menu");
                StandInDevice.Tap("Noticias");
                StandInDevice.WaitForText("Abre la semana");
                CrossConnectivity.Current = new Offline();
                StandInDevice.Tap("Abre la semana");
                Phone.Page<SinConexionPage>();

                ConfiguracionTests.OpenConfiguracion("Configuración");
                StandInDevice.Tap("(off)");
                Phone.Page<SinConexionPage>();
            }
            finally
            {
                CrossConnectivity.Current = null;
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
