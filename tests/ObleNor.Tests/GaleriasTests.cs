/*
 * Tests the street style and previous editions galleries and the live stream page. The app-level
 * theory opens a gallery, checks its cell count, proves that a refresh reloads the photos, and
 * opens two photos full size. Rule checks the same view-model behaviour for both galleries with
 * fakes: padding to an even cell count, choosing the larger photo when there is one, and emptying
 * the cells when an answer comes back null. View-model members are reached by name through Get, so
 * renaming a property breaks these tests.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using Android.App;
using ObleNor.Models;
using ObleNor.Renderers;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xamarin.Forms;
using Xunit;

namespace ObleNor.Tests
{
    public class GaleriasTests
    {
        const string Img = "http://127.0.0.1:5088/img/";

        /// <summary>
        /// Each row gives two tap positions with the file expected full size: a "g" file when a
        /// larger photo exists, otherwise the small photo itself.
        /// </summary>
        [Theory]
        [InlineData("Street style", typeof(StreetStylePage), "ss5.jpg", 6, 1, "ss1g.jpg", 2, "ss2.jpg")]
        [InlineData("Ediciones anteriores", typeof(EdicionesAnterioresPage), "ea4.jpg", 4, 3, "ea3.jpg", 4, "ea4g.jpg")]
        public void ShowsThePhotosInPairsRefreshesAndOpensOneFullSize(string section, Type pageType, string lastPhoto, int cells, int tap1, string full1, int tap2, string full2)
        {
            Phone.Start();
            Section.Open<Page>(section);
            StandInDevice.WaitFor(() => pageType.IsInstanceOfType(StandInDevice.CurrentPage));
            var page = StandInDevice.CurrentPage;
            StandInDevice.WaitForText(Img + lastPhoto);
            var viewModel = page.BindingContext;
            Assert.Equal(cells, ((ICollection)Get(viewModel, "FotosIndexed")).Count);

            // Clearing the photos first proves that the refresh reloads them rather than keeping
            // the old list.
            StandInDevice.Invoke(() => ((IList)Get(viewModel, "Fotos")).Clear());
            Section.Refresh();
            StandInDevice.WaitFor(() => ((IList)Get(viewModel, "Fotos")).Count == cells && !(bool)Get(viewModel, "IsRefreshing"));

            foreach (var (tap, full) in new[] { (tap1, full1), (tap2, full2) })
            {
                StandInDevice.WaitForText(Img + lastPhoto);
                StandInDevice.Tap(tap);
                Phone.Page<FotoCompletaPage>();
                StandInDevice.WaitForText("(image " + Img + full + ")");
                StandInDevice.Enter("back");
            }
        }

        [Fact]
        public void LiveStreamOpensTheEventsStreamAddress()
        {
            Phone.Start();
            var page = Section.Open<LiveStreamPage>("Directo");
            StandInDevice.WaitFor(() => page.FindByName<CustomWebView>("customWebView").Uri == "http://127.0.0.1:5088/directo");
            Assert.Contains("(web http://127.0.0.1:5088/directo)", StandInDevice.ScreenText);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PadsOddListsOpensTheLargerPhotoAndEmptiesOnAnEmptyAnswer(bool streetStyle)
        {
            Phone.Start();
            if (streetStyle)
                Rule<FotoColeccionStreetStyle>((n, s) => new StreetStyleViewModel(n, s), "RefreshStreetStyleCommand");
            else
                Rule<FotoColeccionEdicionesAnteriores>((n, s) => new EdicionesAnterioresViewModel(n, s), "RefreshEdicionesAnterioresCommand");
        }

        /// <summary>
        /// Three photos are padded to four cells numbered 1 to 4; "b.jpg" has no larger photo, so
        /// it opens itself, and the blank cell opens nothing.
        /// </summary>
        static void Rule<T>(Func<FakeNavigation, FakeStore<T>, object> create, string refresh) where T : FotoColeccion, new()
        {
            var navigation = new FakeNavigation();
            var store = new FakeStore<T>(new T { Foto = "a.jpg", FotoAmpliada = "ag.jpg" }, new T { Foto = "b.jpg" }, new T { Foto = "c.jpg", FotoAmpliada = "cg.jpg" });
            var viewModel = create(navigation, store);
            var cells = (ObservableCollection<Indexed<T>>)Get(viewModel, "FotosIndexed");

            Assert.Equal(new[] { 1, 2, 3, 4 }, cells.Select(c => c.Index));
            Assert.Null(cells[3].Item.Foto);
            foreach (var cell in cells)
                ((ICommand)Get(viewModel, "VerFotoCommand")).Execute(cell);
            Assert.Equal(new[] { "ag.jpg", "b.jpg", "cg.jpg" }, navigation.Navigations.Select(n => (string)n.Item2));
            Assert.All(navigation.Navigations, n => Assert.Equal(typeof(FotoCompletaViewModel), n.Item1));

            // A null answer on refresh must leave the cells empty.
            store.Items = null;
            ((ICommand)Get(viewModel, refresh)).Execute(null);
            Assert.Empty((ObservableCollection<Indexed<T>>)Get(viewModel, "FotosIndexed"));
        }

        /// <summary>
        /// Reads a public property by name; an unknown name makes GetProperty return null and the
        /// call throws.
        /// </summary>
        internal static object Get(object o, string name) => o.GetType().GetProperty(name).GetValue(o);
    }
}
