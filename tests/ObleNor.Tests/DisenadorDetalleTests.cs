using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Android.App;
using Newtonsoft.Json;
using ObleNor.Base;
using ObleNor.Extensions;
using ObleNor.Extensions.VideoLibrary;
using ObleNor.Models;
using ObleNor.Renderers;
using ObleNor.Services;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xamarin.Forms;
using Xunit;

namespace ObleNor.Tests
{
    public class DisenadorDetalleTests
    {
        /// <summary>
        /// Returns the label right after the first tappable that contains the name; on the list
        /// page that is the star beside the designer's tile. If nothing matches, FindIndex gives -1
        /// and the first label is returned instead.
        /// </summary>
        static string Tile(string name)
        {
            var labels = StandInDevice.Tappables.ToList();
            return labels[labels.FindIndex(l => l.Contains(name)) + 1];
        }

        /// <summary>
        /// Reads only the first tappable label, which is the star on the detail page; a null or
        /// empty list counts as false.
        /// </summary>
        static bool Star(string image) => StandInDevice.Tappables.FirstOrDefault()?.Contains(image) == true;

        /// <summary>
        /// Waiting for "Contacto prensa" makes sure the detail data has been filled in before the
        /// caller reads the screen.
        /// </summary>
        static DisenadorDetallePage Open(string name)
        {
            Phone.Start();
            StandInDevice.Tap(name);
            var page = Phone.Page<DisenadorDetallePage>();
            StandInDevice.WaitForText("Contacto prensa");
            return page;
        }

        [Fact]
        public void DetailShowsInformationCollectionAndAgendaAndTogglesTheFavourite()
        {
            string thread = null;
            var subscriber = new object();
            // Records the name of the thread that publishes "fotosocoleccionready", so the test
            // can check it once the collection has loaded.
            MessagingCenter.Subscribe<string>(subscriber, "fotosocoleccionready", value => thread = Thread.CurrentThread.Name);
            var page = Open("Valeria");
            var screen = StandInDevice.ScreenText;
            foreach (var text in new[] { "Valeria Montaraz", "Sastrería en lana reciclada.\nTaller en Toledo.", "prensa@montaraz.example", "ventas@montaraz.example" })
                Assert.Contains(text, screen);
            foreach (var red in new[] { "twitter.png", "fb.png", "instagram.png" })
                StandInDevice.Tap(red);
            // Each icon tap opens one address, and the last three opened paths must follow the tap
            // order: twitter, fb, instagram.
            Assert.Equal(new[] { "/tw/1", "/fb/1", "/ig/1" }, StandInDevice.OpenedUris.TakeLast(3).Select(u => u.AbsolutePath));

            StandInDevice.Tap("Colección");
            StandInDevice.WaitForText("/img/vmo5.jpg");
            // MessagingCenter is static, so the handler is removed before asserting; it must not
            // outlive this test.
            MessagingCenter.Unsubscribe<string>(subscriber, "fotosocoleccionready");
            // The photos are set on the main thread, as bound properties must be.
            Assert.Equal("main", thread);
            // The private VideoPlayerDisenador field is read inside Invoke so that the control is
            // touched on the UI thread.
            Assert.Equal("http://127.0.0.1:5088/video/desfile1.mp4",
                StandInDevice.Invoke(() => (DisenadoresTests.Field<VideoPlayer>(page, "VideoPlayerDisenador").Source as UriVideoSource)?.Uri));

            StandInDevice.Tap("Agenda");
            screen = StandInDevice.WaitForText("de febrero");
            // These three comparisons prove that each time sits under its own day and that the
            // days run in date order.
            Assert.True(screen.IndexOf("17 de febrero") < screen.IndexOf("10:30 · Showroom"));
            Assert.True(screen.IndexOf("10:30 · Showroom") < screen.IndexOf("18 de febrero"));
            Assert.True(screen.IndexOf("18 de febrero") < screen.IndexOf("19:00 · Pasarela 1"));

            var favoritos = LocatorBase.Resolve<IFavoritosRepositoryService>();
            // Tap takes a one-based position, so Tap(1) presses the first label, which is the one
            // Star reads; the wait needs both the star image and the stored repository flag.
            StandInDevice.Tap(1);
            StandInDevice.WaitFor(() => Star("favoritosi.png") && favoritos.IsFavorito(1).Result);
            // Going back and reopening checks that the list tile and a freshly built detail page
            // both show the stored favourite.
            StandInDevice.Enter("back");
            Phone.Page<DisenadoresPage>();
            Assert.Contains("favoritosi.png", Tile("Valeria"));
            StandInDevice.Tap("Valeria");
            Phone.Page<DisenadorDetallePage>();
            StandInDevice.WaitFor(() => Star("favoritosi.png"));
            // The second tap removes the favourite again, so the repository ends in the same state
            // it started in.
            StandInDevice.Tap(1);
            StandInDevice.WaitFor(() => Star("favoritono.png") && !favoritos.IsFavorito(1).Result);
            Assert.Empty(StandInDevice.Errors);
        }

        [Theory]
        [InlineData("Irene", "La colección podrá verse después del desfile")]
        [InlineData("Bruno", "No hay fotos de esta colección")]
        public void CollectionShowsItsEmptyMessage(string name, string message)
        {
            Open(name);
            StandInDevice.Tap("Colección");
            var screen = StandInDevice.WaitForText(message);
            Assert.DoesNotContain("/img/", screen);
        }

        [Fact]
        public void APhotoOpensFullSizeAndClosesAgain()
        {
            Open("Valeria");
            StandInDevice.Tap("Colección");
            StandInDevice.WaitForText("/img/vmo5.jpg");

            StandInDevice.Tap("/img/vmo1.jpg");
            Phone.Page<FotoCompletaPage>();
            Assert.Contains("/img/vmo1g.jpg", StandInDevice.WaitForText("/img/vmo1g.jpg"));
            StandInDevice.Tap(1);
            Phone.Page<DisenadorDetallePage>();

            // No larger photo: the small one is shown; the back button closes it too.
            StandInDevice.Tap("/img/vmo3.jpg");
            Phone.Page<FotoCompletaPage>();
            StandInDevice.WaitForText("/img/vmo3.jpg");
            StandInDevice.Enter("back");
            Phone.Page<DisenadorDetallePage>();

            // The blank tile that pads the photos opens nothing.
            StandInDevice.Tap("nodisponible");
            // The pause gives any navigation time to start before the test checks that the page
            // has not changed.
            Thread.Sleep(500);
            Assert.IsType<DisenadorDetallePage>(StandInDevice.CurrentPage);
            Assert.Empty(StandInDevice.Errors);
        }

        [Fact]
        public void ADesignerTheServiceNoLongerKnowsLeavesTheFavouritesAndThePageGoesBack()
        {
            Phone.Start();
            var favoritos = LocatorBase.Resolve<IFavoritosRepositoryService>();
            // Designer 999 is stored as a favourite but is unknown to the service; opening it must
            // publish "disenadorfavoritoid" with "999", drop the favourite and return to a
            // one-page stack.
            Assert.True(favoritos.AddFavorito(new Favorito { DisenadorID = 999, Nombre = "Gone" }).Result);
            var sent = new List<string>();
            var subscriber = new object();
            MessagingCenter.Subscribe<string>(subscriber, "disenadorfavoritoid", value => sent.Add(value));

            StandInDevice.Invoke(() => LocatorBase.Resolve<INavigationService>().NavigateToAsync<DisenadorDetalleViewModel>(999L));
            StandInDevice.WaitFor(() => sent.Contains("999"));
            MessagingCenter.Unsubscribe<string>(subscriber, "disenadorfavoritoid");
            StandInDevice.WaitFor(() => StandInDevice.CurrentPage is DisenadoresPage page && page.Navigation.NavigationStack.Count == 1);
            Assert.False(favoritos.IsFavorito(999).Result);
            // False from RemoveFavorito confirms that no entry for 999 is left to remove.
            Assert.False(favoritos.RemoveFavorito(999).Result);
        }

        [Fact]
        public void TheCleanersUnwrapTheServiceAnswers()
        {
            using (var client = new HttpClient { BaseAddress = new System.Uri("http://127.0.0.1:5088/") })
            {
                // JsonClean unwraps a list answer into something a List can be deserialized from,
                // and JsonItemClean does the same for a single item.
                var lista = JsonConvert.DeserializeObject<List<Disenador>>(Functions.JsonClean(client.GetStringAsync("api/disenadores?idioma=es").Result));
                Assert.Equal(12, lista.Count);

                var disenador = JsonConvert.DeserializeObject<Disenador>(Functions.JsonItemClean(client.GetStringAsync("api/disenadores/3?idioma=es").Result));
                Assert.Equal("Solvera", disenador.Apellidos);
                Assert.Equal(2, disenador.Citas.Count);

                var noticias = JsonConvert.DeserializeObject<List<Noticia>>(Functions.CleanHTMLTags(Functions.JsonClean(client.GetStringAsync("api/noticias?idioma=es").Result)));
                // CleanHTMLTags runs after JsonClean; the news body comes out as plain lines
                // joined by "\n".
                Assert.Equal("Doce firmas en tres pasarelas.\nEmpieza MellaVo a las 9:00.", noticias[0].Contenido);
            }
        }
    }
}
