/*
 * Covers the designers list: tab order around the advert banner, grid heights, banner rotation and
 * taps, the favourite star on each tile, and the back button from menu sections. It also checks
 * the rule that pads and splits a section into a top and a bottom grid. For that rule it builds
 * DisenadoresViewModel directly with an in-memory store, while the other tests run the whole app
 * through Phone.Start. Private fields of the page are reached through Field, and labels are read
 * in on-screen order from StandInDevice.Tappables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using ObleNor.Base;
using ObleNor.Models;
using ObleNor.Services;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xamarin.Forms;
using Xunit;

namespace ObleNor.Tests
{
    public class DisenadoresTests
    {
        /// <summary>
        /// Reads a private instance field by reflection; a missing name makes GetField return null
        /// and the call throws.
        /// </summary>
        internal static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// The blank tile used for padding has an empty Nombre, so it shows up here as "".
        /// </summary>
        static string[] Names(IEnumerable<Indexed<Disenador>> items) => items.Select(d => d.Item.Nombre).ToArray();

        /// <summary>The star image shown next to the tile of the designer named so.</summary>
        static string Star(string name)
        {
            var labels = StandInDevice.Tappables.ToList();
            // A name that matches nothing gives index -1, and then the first label is returned.
            return labels[labels.FindIndex(l => l.Contains(name)) + 1];
        }

        [Fact]
        public void TabsShowDesignersInNameOrderAroundTheBannerAndATabChangeIsLogged()
        {
            var viewModel = Phone.Start();
            var page = Phone.Page<DisenadoresPage>();
            // Waits until the last grid's height has been set, so the heights read below are the
            // final ones.
            StandInDevice.WaitFor(() => Field<VisualElement>(page, "FlowListViewSAMSUNGEGO_Bottom").HeightRequest > 0);

            // MellaVo: 5 designers and the blank tile; 4 above the banner, 2 below.
            Assert.Equal(new[] { "Adrián", "Bruno", "Carmen", "Irene" }, Names(viewModel.DisenadoresMBFWMIndexed_Top));
            Assert.Equal(new[] { "Valeria", "" }, Names(viewModel.DisenadoresMBFWMIndexed_Bottom));
            // The padding tile carries ID 0, which tells it apart from real designers.
            Assert.Equal(0, viewModel.DisenadoresMBFWMIndexed_Bottom.Last().Item.ID);
            var row = App.ImageGalleryHeightRequest;
            // The top grid holds two rows of two tiles, giving 2 * row + 120; each bottom grid
            // holds one row, giving row + 80.
            Assert.Equal(2 * row + 120, StandInDevice.Invoke(() => Field<VisualElement>(page, "FlowListViewMBFWM_Top").HeightRequest));
            Assert.Equal(row + 80, StandInDevice.Invoke(() => Field<VisualElement>(page, "FlowListViewMBFWM_Bottom").HeightRequest));
            Assert.Equal(row + 80, StandInDevice.Invoke(() => Field<VisualElement>(page, "FlowListViewSAMSUNGEGO_Bottom").HeightRequest));

            // Counts screen_view events before the tab change, so that exactly one more is
            // expected afterwards.
            var logged = StandInDevice.AnalyticsEvents.Count(e => e == "screen_view");
            StandInDevice.Tap("OFF");
            StandInDevice.WaitForText("Tomás Rivelo");
            var screen = StandInDevice.WaitForText("/img/anuncio");
            Assert.True(screen.IndexOf("Hugo Zamarro") < screen.IndexOf("Lucía Ferrandis"));
            // In the OFF tab the banner sits between Lucía Ferrandis and Nora Belmar, which splits
            // the section around it.
            Assert.True(screen.IndexOf("Lucía Ferrandis") < screen.IndexOf("/img/anuncio") && screen.IndexOf("/img/anuncio") < screen.IndexOf("Nora Belmar"));
            Assert.Equal(logged + 1, StandInDevice.AnalyticsEvents.Count(e => e == "screen_view"));
            StandInDevice.Tap("EGO");
            StandInDevice.WaitForText("Olivia Carrasquer");
            Assert.Empty(StandInDevice.Errors);
        }

        [Fact]
        public void TheBannerRotatesAndATapOpensTheShownAdvert()
        {
            Phone.Start();
            // Returns the label of the advert currently shown; First throws if no advert label is
            // on screen.
            Func<string> shown = () => StandInDevice.Tappables.First(l => l.Contains("/img/anuncio"));
            StandInDevice.WaitForText("/img/anuncio");
            var first = shown();
            StandInDevice.WaitFor(() => shown() != first, TimeSpan.FromSeconds(8));
            var changed = DateTime.UtcNow;
            var second = shown();
            StandInDevice.Tap("/img/anuncio");
            // The 12 is the length of "/img/anuncio", so the single character after it is taken as
            // the advert number; for example, "/img/anuncio3" gives "3".
            var number = second.Substring(second.IndexOf("/img/anuncio") + 12, 1);
            Assert.Equal("http://127.0.0.1:5088/anuncio/" + number, StandInDevice.OpenedUris.Last().ToString());

            StandInDevice.WaitFor(() => shown() != second, TimeSpan.FromSeconds(8));
            // The time between two rotations must lie within one second below and two seconds
            // above App.IntervalPublicidadMiliseconds.
            Assert.InRange((DateTime.UtcNow - changed).TotalMilliseconds, App.IntervalPublicidadMiliseconds - 1000, App.IntervalPublicidadMiliseconds + 2000);
        }

        [Fact]
        public void TheStarAddsAndRemovesTheFavourite()
        {
            Phone.Start();
            var favoritos = LocatorBase.Resolve<IFavoritosRepositoryService>();
            Assert.Contains("favoritono.png", Star("Bruno"));

            // Tap is one-based; the star sits one label after the name in the zero-based list,
            // hence the +2.
            StandInDevice.Tap(StandInDevice.Tappables.ToList().FindIndex(l => l.Contains("Bruno")) + 2);
            StandInDevice.WaitFor(() => Star("Bruno").Contains("favoritosi.png"));
            Assert.True(favoritos.IsFavorito(2).Result);
            // The favourite is stored with the designer's full name, not just the first name shown
            // on the tile.
            Assert.Contains(favoritos.GetFavoritos(), f => f.DisenadorID == 2 && f.Nombre == "Bruno Alcañiz");

            StandInDevice.Tap(StandInDevice.Tappables.ToList().FindIndex(l => l.Contains("Bruno")) + 2);
            StandInDevice.WaitFor(() => Star("Bruno").Contains("favoritono.png"));
            Assert.False(favoritos.IsFavorito(2).Result);
        }

        [Fact]
        public void BackOnASectionReturnsToDisenadores()
        {
            Phone.Start();
            foreach (var section in new[] { "Calendario", "Noticias" })
            {
                StandInDevice.Enter("menu");
                StandInDevice.Tap(section);
                // Each section is found by its page type name, which is the section name followed
                // by "Page".
                StandInDevice.WaitFor(() => StandInDevice.CurrentPage.GetType().Name == section + "Page");
                StandInDevice.Enter("back");
                Phone.Page<DisenadoresPage>();
                StandInDevice.WaitForText("Adrián Peñalba");
            }
            Assert.Empty(StandInDevice.Errors);
        }

        /// <summary>
        /// GetItemsBySectionAsync ignores the section and returns every item; only the view model's
        /// own use of Seccion keeps "M" out of the OFF grids.
        /// </summary>
        class Disenadores : IDataStoreExtended<Disenador>
        {
            public List<Disenador> Items = new List<Disenador>();
            /// <summary>
            /// Items is returned as the live list, so designers added later are seen on the next
            /// refresh.
            /// </summary>
            public Task<IEnumerable<Disenador>> GetItemsAsync(bool forceRefresh = false) => Task.FromResult<IEnumerable<Disenador>>(Items);
            public Task<Disenador> GetItemAsync(long id) => Task.FromResult(Items.FirstOrDefault(d => d.ID == id));
            public Task<IEnumerable<Disenador>> GetItemsBySectionAsync(string seccion) => GetItemsAsync();
        }

        /// <summary>
        /// A section with n designers is padded to an even count and split: the top grid takes
        /// half rounded up to whole rows of two, the bottom grid the rest; the padded counts go
        /// out in "disenadoresagrupados".
        /// </summary>
        [Theory]
        [InlineData(1, 2, 0)]
        [InlineData(3, 2, 2)]
        [InlineData(5, 4, 2)]
        public void SectionsArePaddedAndSplitAroundTheBanner(int count, int top, int bottom)
        {
            Phone.Start();
            var store = new Disenadores();
            // Adding the designers in descending ID order means that only a sort by name can
            // produce the D1-first order expected below.
            for (var i = count; i > 0; i--)
                store.Items.Add(new Disenador { ID = i, Nombre = "D" + i, Seccion = "OFF" });
            store.Items.Add(new Disenador { ID = 99, Nombre = "M", Seccion = "MellaVo" });
            Tuple<int, int, int> sent = null;
            var subscriber = new object();
            MessagingCenter.Subscribe<Tuple<int, int, int>>(subscriber, "disenadoresagrupados", value => sent = value);

            var viewModel = StandInDevice.Invoke(() => new DisenadoresViewModel(LocatorBase.Resolve<INavigationService>(), store,
                LocatorBase.Resolve<IFavoritosRepositoryService>(), LocatorBase.Resolve<IDataStore<Anuncio>>()));
            MessagingCenter.Unsubscribe<Tuple<int, int, int>>(subscriber, "disenadoresagrupados");

            // Worked example for count 3: D1, D2, D3 plus "" make four; the top grid takes 2 and
            // the bottom grid takes 2.
            var expected = Enumerable.Range(1, count).Select(i => "D" + i).OrderBy(n => n).ToList();
            if (count % 2 != 0)
                expected.Add("");
            Assert.Equal(expected.Take(top), Names(viewModel.DisenadoresOFFIndexed_Top));
            Assert.Equal(expected.Skip(top), Names(viewModel.DisenadoresOFFIndexed_Bottom));
            Assert.Equal(bottom, viewModel.DisenadoresOFFIndexed_Bottom.Count);
            // The middle value is the padded OFF total; the first and last values are 2 and 0 in
            // this setup.
            Assert.Equal(Tuple.Create(2, top + bottom, 0), sent);
        }

        [Fact]
        public void ASectionRefreshSplitsEveryDesignerItBringsAroundTheBanner()
        {
            Phone.Start();
            var store = new Disenadores();
            store.Items.Add(new Disenador { ID = 1, Nombre = "D1", Seccion = "OFF" });
            var viewModel = StandInDevice.Invoke(() => new DisenadoresViewModel(LocatorBase.Resolve<INavigationService>(), store,
                LocatorBase.Resolve<IFavoritosRepositoryService>(), LocatorBase.Resolve<IDataStore<Anuncio>>()));
            // These designers are added after the view model was built, so only the refresh below
            // can pick them up.
            for (var i = 2; i <= 5; i++)
                store.Items.Add(new Disenador { ID = i, Nombre = "D" + i, Seccion = "OFF" });

            StandInDevice.Invoke(() => viewModel.RefreshDisenadoresOFFCommand.Execute(null));
            // The refresh splits all five designers again: padded to six, four go on top and D5
            // plus the blank go below.
            Assert.Equal(new[] { "D1", "D2", "D3", "D4" }, Names(viewModel.DisenadoresOFFIndexed_Top));
            Assert.Equal(new[] { "D5", "" }, Names(viewModel.DisenadoresOFFIndexed_Bottom));
        }
    }
}
