/*
 * Tests the news section: the listing, a refresh after the list is cleared, opening an item with
 * its body, and that an empty answer empties the list.
 */
using Android.App;
using ObleNor.Models;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xunit;

namespace ObleNor.Tests
{
    public class NoticiasTests
    {
        [Fact]
        public void ListsTheNewsRefreshesAndOpensOneWithItsBody()
        {
            Phone.Start();
            var page = Section.Open<NoticiasPage>("Noticias");
            var screen = StandInDevice.WaitForText("Olivia Carrasquer cierra EGO");
            Assert.Contains("[2] OFF apuesta por el reciclaje · 18/02/2026 · (image http://127.0.0.1:5088/img/noticia2.jpg)", screen);

            var viewModel = (NoticiasViewModel)page.BindingContext;
            // The list is cleared before refreshing, so a count of 3 can only come from the
            // reload.
            StandInDevice.Invoke(() => viewModel.Noticias.Clear());
            Section.Refresh();
            StandInDevice.WaitFor(() => viewModel.Noticias.Count == 3 && !viewModel.IsRefreshing);

            StandInDevice.Tap("OFF apuesta");
            Phone.Page<NoticiaDetallePage>();
            // Only the text before the first "\n(type" marker is compared, with trailing space
            // trimmed.
            Assert.EndsWith("OFF apuesta por el reciclaje\n18/02/2026\n(image http://127.0.0.1:5088/img/noticia2.jpg)\n"
                + "Retales y prendas plegables.\nCuatro jóvenes firmas.\nEntrada libre.", StandInDevice.WaitForText("Entrada libre.").Split("\n(type")[0].TrimEnd());
        }

        [Fact]
        public void AnEmptyAnswerEmptiesTheList()
        {
            Phone.Start();
            var store = new FakeStore<Noticia>(new Noticia { Titular = "Uno" });
            var viewModel = new NoticiasViewModel(new FakeNavigation(), store);
            Assert.Single(viewModel.Noticias);

            // An empty array, not null, is the answer under test here.
            store.Items = new Noticia[0];
            viewModel.RefreshNoticiasCommand.Execute(null);
            Assert.Empty(viewModel.Noticias);
        }
    }
}
