/*
 * Checks the favourites section in two ways. One test runs the whole app: it starts from the empty
 * view, stars three designers from the list, sees them in cells of two and opens one. The other
 * builds FavoritosViewModel on fakes to check that an odd list is padded with a blank cell that
 * opens nothing, and that null or empty input counts as empty. The first test always clears the
 * stored favourites in its finally block, whether it passes or fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using ObleNor.Base;
using ObleNor.Models;
using ObleNor.Services;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xunit;

namespace ObleNor.Tests
{
    public class FavoritosTests
    {
        [Fact]
        public void ShowsTheEmptyViewThenTheStarredDesignersInPairsAndOpensOne()
        {
            Phone.Start();
            var repository = LocatorBase.Resolve<IFavoritosRepositoryService>();
            Section.Open<FavoritosPage>("Favoritos");
            StandInDevice.WaitForText("Aún no tienes favoritos");
            // The finally block removes every favourite, so later tests in the same run start with
            // an empty repository.
            try
            {
                Section.Open<DisenadoresPage>("Diseñadores");
                StandInDevice.WaitForText("Carmen Duarte Vilches");
                // Positions 5, 7 and 9 are the stars of Adrián, Bruno and Carmen, as the screen
                // pattern below confirms.
                foreach (var star in new[] { 5, 7, 9 })
                {
                    var count = repository.GetFavoritos().Count;
                    StandInDevice.Tap(star);
                    StandInDevice.WaitFor(() => repository.GetFavoritos().Count == count + 1);
                }

                var viewModel = (FavoritosViewModel)Section.Open<FavoritosPage>("Favoritos").BindingContext;
                // Three favourites are padded to four cells, so the count to wait for is 4.
                StandInDevice.WaitFor(() => !viewModel.IsEmpty && viewModel.Favoritos?.Count == 4);
                // The fourth cell carries only an image and no designer name.
                Assert.Matches(@"\[1\] .* · Adrián Peñalba .*\n\[2\] .* · Bruno Alcañiz .*\n\[3\] .* · Carmen Duarte Vilches .*\n\[4\] \(image \)", StandInDevice.ScreenText);

                StandInDevice.Tap("Bruno Alcañiz");
                Section.WaitForDetail(2);
            }
            finally
            {
                foreach (var favorito in repository.GetFavoritos())
                    repository.RemoveFavorito(favorito.DisenadorID).Wait();
            }
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(0)]
        [InlineData(2)]
        [InlineData(3)]
        public void PadsAnOddListWithABlankRightCellThatOpensNothing(int count)
        {
            Phone.Start();
            // A count of -1 hands the view model a null list, which must be treated the same as an
            // empty one.
            var favoritos = count < 0 ? null : Enumerable.Range(1, count).Select(i => new Favorito { ID = i, DisenadorID = 10 + i, Nombre = "D" + i }).ToList();
            var navigation = new FakeNavigation();
            var viewModel = new FavoritosViewModel(navigation, new FakeFavoritos { Items = favoritos });

            Assert.Equal(count <= 0, viewModel.IsEmpty);
            if (count <= 0)
                return;
            // For example, 3 favourites give 3 + 1 = 4 cells, while 2 give 2.
            Assert.Equal(count + count % 2, viewModel.Favoritos.Count);
            var last = viewModel.Favoritos.Last();
            // An even index on the last cell means it is the right cell of its row.
            Assert.Equal(0, last.Index % 2);
            Assert.Equal(count % 2 == 1, last.Item.DisenadorID == 0);

            foreach (var favorito in viewModel.Favoritos)
                viewModel.VerDisenadorFavoritoCommand.Execute(favorito);
            // Only real favourites navigate, each with its DisenadorID; the padding cell with ID 0
            // adds no entry.
            Assert.Equal(favoritos.Select(f => (typeof(DisenadorDetalleViewModel), (object)f.DisenadorID)), navigation.Navigations);
        }

        /// <summary>
        /// Only GetFavoritos matters for these tests; every change or check answers false.
        /// </summary>
        class FakeFavoritos : IFavoritosRepositoryService
        {
            public IList<Favorito> Items;

            public IList<Favorito> GetFavoritos() => Items;

            public Task<bool> AddFavorito(Favorito favorito) => Task.FromResult(false);

            public Task<bool> RemoveFavorito(long DisenadorID) => Task.FromResult(false);

            public Task<bool> IsFavorito(long ID) => Task.FromResult(false);
        }
    }
}
