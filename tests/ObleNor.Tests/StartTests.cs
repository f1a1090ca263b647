/*
 * One xUnit test starts the app, checks that it opens on DisenadoresPage, then enters "menu" and
 * checks the resulting screen text for eight section titles.
 */
using Android.App;
using ObleNor.Views;
using Xunit;

namespace ObleNor.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnDisenadoresAndTheMenuListsItsEightSections()
        {
            Phone.Start();
            Assert.IsType<DisenadoresPage>(StandInDevice.CurrentPage);

            StandInDevice.Enter("menu");
            Phone.Page<MenuPage>();
            var screen = StandInDevice.ScreenText;
            // Assert.Contains on two strings is a substring check, so each title only has to
            // appear somewhere in ScreenText, in any order.
            foreach (var section in new[] { "Diseñadores", "Calendario", "Directo", "Street style", "Noticias", "Favoritos", "Ediciones anteriores", "Configuración" })
                Assert.Contains(section, screen);
        }
    }
}
