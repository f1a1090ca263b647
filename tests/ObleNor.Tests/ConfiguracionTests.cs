/*
 * Tests the settings screen and the language it keeps. The first test opens both legal links and
 * switches to English. It then checks that English texts survive a second Phone.Start, and
 * switches back. A theory sets IsNotSpanish directly and checks that every data store brings back
 * texts in the matching language. Another theory checks that links without an address stay
 * disabled and open nothing. The tests that change the language set IsNotSpanish back to false in
 * a finally block, so that a failing assert does not leave later tests in English.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using ObleNor.Config;
using ObleNor.Models;
using ObleNor.Services;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xunit;

namespace ObleNor.Tests
{
    public class ConfiguracionTests
    {
        [Fact]
        public void SwitchingToEnglishRebuildsTheAppInEnglishKeepsItAcrossARestartAndSwitchesBack()
        {
            Phone.Start();
            try
            {
                var viewModel = (ConfiguracionViewModel)OpenConfiguracion("Configuración").BindingContext;
                // The two expected addresses are read back as the last two entries of OpenedUris,
                // in tap order.
                StandInDevice.WaitFor(() => viewModel.IsAvisoLegalReady && viewModel.IsPoliticaPrivacidadReady);
                StandInDevice.Tap("Aviso legal");
                StandInDevice.Tap("Política de privacidad");
                Assert.Equal(new[] { "http://127.0.0.1:5088/legal", "http://127.0.0.1:5088/privacidad" },
                    StandInDevice.OpenedUris.TakeLast(2).Select(u => u.ToString()));

                // Tapping the switch that reads "(off)" turns English on; the app must then land
                // on a loaded designers page titled "Designers".
                StandInDevice.Tap("(off)");
                WaitForDisenadores("Designers");
                StandInDevice.Enter("menu");
                StandInDevice.Tap("News");
                StandInDevice.WaitForText("Fashion week opens");

                // The second Phone.Start stands for a restart: the English title must appear
                // without the setting being touched again.
                Phone.Start();
                StandInDevice.WaitForText("Designers");
                OpenConfiguracion("Settings");
                StandInDevice.Tap("(on)");
                WaitForDisenadores("Diseñadores");
                Assert.Equal("es", Settings.Current.Language);
                StandInDevice.Enter("menu");
                Assert.Contains("Ediciones anteriores", StandInDevice.ScreenText);
            }
            finally
            {
                StandInDevice.Invoke(() => Settings.Current.IsNotSpanish = false);
            }
        }

        [Theory]
        [InlineData(false, "es", "Abre la semana de la moda", "Moda masculina con lino.", "Pasarela 1", "Pabellón 14, Madrid")]
        [InlineData(true, "en", "Fashion week opens", "Menswear in linen.", "Runway 1", "Hall 14, Madrid")]
        public async Task EveryQuerySendsTheLanguageKeptInSettings(bool isNotSpanish, string language, string titular, string descripcion, string lugar, string ubicacion)
        {
            Phone.Start();
            try
            {
                StandInDevice.Invoke(() => Settings.Current.IsNotSpanish = isNotSpanish);
                Assert.Equal(language, Settings.Current.Language);
                Assert.Equal(titular, (await new NoticiasDataStore().GetItemsAsync()).First().Titular);
                Assert.Equal(titular, (await new NoticiasDataStore().GetItemAsync(1)).Titular);
                Assert.Equal(descripcion, (await new DisenadoresDataStore().GetItemsAsync()).Single(d => d.ID == 5).Descripcion);
                Assert.Equal(descripcion, (await new DisenadoresDataStore().GetItemAsync(5)).Descripcion);
                Assert.Equal(lugar, (await new CalendarioDataStore().GetItemsAsync()).First().Citas.First().Lugar);
                Assert.Equal(ubicacion, (await new InformacionDataStore().GetItemAsync(0)).Ubicacion);
            }
            finally
            {
                StandInDevice.Invoke(() => Settings.Current.IsNotSpanish = false);
            }
        }

        /// <summary>
        /// SetLocale does nothing, so building the view model directly changes no culture for the
        /// tests that follow.
        /// </summary>
        sealed class NoGlobalization : IGlobalizationService
        {
            public void SetLocale(CultureInfo cultureInfo) { }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ALinkWithNoAddressStaysOffAndOpensNothing(bool loaded)
        {
            Phone.Start();
            var opened = StandInDevice.OpenedUris.Count;
            // With loaded false, the conditional has type Informacion, so params wraps the null in
            // a one-item array and the store's single item is null. With loaded true, the item has
            // only Fechas. Either way there is no legal address.
            var viewModel = StandInDevice.Invoke(() => new ConfiguracionViewModel(new NoGlobalization(),
                new FakeStore<Informacion>(loaded ? new Informacion { Fechas = "17" } : null)));
            Assert.False(viewModel.IsAvisoLegalReady || viewModel.IsPoliticaPrivacidadReady);
            StandInDevice.Invoke(() => viewModel.OpenURLCommand.Execute("AVISOLEGAL"));
            StandInDevice.Invoke(() => viewModel.OpenURLCommand.Execute("POLITICAPRIVACIDAD"));
            Assert.Equal(opened, StandInDevice.OpenedUris.Count);
        }

        /// <summary>
        /// The menu title to tap depends on the current language: "Configuración" in Spanish,
        /// "Settings" in English.
        /// </summary>
        internal static ConfiguracionPage OpenConfiguracion(string title)
        {
            StandInDevice.Enter("menu");
            StandInDevice.Tap(title);
            return Phone.Page<ConfiguracionPage>();
        }

        /// <summary>
        /// The title is only looked for once the designers list has loaded and IsBusy is false, so
        /// an old title still on screen does not end the wait early.
        /// </summary>
        static void WaitForDisenadores(string title)
        {
            StandInDevice.WaitFor(() => StandInDevice.CurrentPage is DisenadoresPage page
                && page.BindingContext is DisenadoresViewModel viewModel && viewModel.DisenadoresMBFWM != null && !viewModel.IsBusy);
            StandInDevice.WaitForText(title);
        }
    }
}
