/*
 * Shows the favourites from the repository as an indexed grid and opens a designer's detail page
 * when one is tapped. GetFavoritos reads the repository synchronously, sets IsEmpty and pads the
 * list to an even count. A tap also subscribes to the disenadorfavoritoid message, so the list
 * reloads when that message arrives. OnLoading drops that subscription and reloads.
 */
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Services;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    class FavoritosViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;
        readonly IFavoritosRepositoryService _repositoryService;

        #region Binding Properties
        ObservableCollection<Indexed<Favorito>> _favoritos;
        public ObservableCollection<Indexed<Favorito>> Favoritos
        {
            get => _favoritos;
            set
            {
                _favoritos = value;
                OnPropertyChanged(nameof(Favoritos));
            }
        }

        bool _isEmpty;
        public bool IsEmpty
        {
            get => _isEmpty;
            set
            {
                _isEmpty = value;
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        double _imageHeightRequest;
        public double ImageHeightRequest
        {
            get => _imageHeightRequest;
            set
            {
                _imageHeightRequest = value;
                OnPropertyChanged(nameof(ImageHeightRequest));
            }
        }
        #endregion

        #region Commands
        ICommand _verDisenadorFavoritoCommand;
        public ICommand VerDisenadorFavoritoCommand => _verDisenadorFavoritoCommand ??
            (_verDisenadorFavoritoCommand = new Command<object>(param =>
            {
                // The parameter must be an Indexed<Favorito>. The padding entry has DisenadorID 0
                // and fails the check below, so tapping it does nothing.
                Indexed<Favorito> favorito = (Indexed<Favorito>)param;
                if (favorito.Item.DisenadorID > 0)
                {
                    _navigationService.NavigateToAsync<DisenadorDetalleViewModel>(favorito.Item.DisenadorID);
                    // The subscriber is this view model and the sender type is string; each such
                    // message triggers GetFavoritos.
                    MessagingCenter.Subscribe<string>(this, "disenadorfavoritoid", (value) => GetFavoritos());
                }
            }));
        #endregion

        public FavoritosViewModel(INavigationService navigationService,
            IFavoritosRepositoryService repositoryService)
        {
            _navigationService = navigationService;
            _repositoryService = repositoryService;

            ImageHeightRequest = App.ImageGalleryHeightRequest;
            GetFavoritos();
        }

        void GetFavoritos()
        {
            var favoritos = _repositoryService.GetFavoritos();
            // With no favourites the method returns early, so Favoritos keeps the collection it
            // held before and only IsEmpty changes.
            if (favoritos.IsNullOrEmpty())
            {
                IsEmpty = true;
                return;
            }
            else
                IsEmpty = false;

            // A new collection replaces the old one on every load. For example, 3 favourites give
            // 4 entries once the blank one with ID 0 is added.
            Favoritos = favoritos.ToObservableIndexedCollection();

            //Si el resultado es impar, añade un espacio en blanco para imprimir correctamente en el Grid respetando la disposición por filas
            if (Favoritos.Count % 2 != 0)
                Favoritos.Add(new Indexed<Favorito> { Index = favoritos.Count + 3, Item = new Favorito { ID = 0, DisenadorID = 0, Nombre = string.Empty, Foto = string.Empty } });
        }

        public override void OnLoading()
        {
            base.OnLoading();
            // Removes the subscription made by VerDisenadorFavoritoCommand before the reload
            // below.
            MessagingCenter.Unsubscribe<string>(this, "disenadorfavoritoid");
            // The menu reuses this page, so favourites added since the last visit are read here.
            GetFavoritos();
        }
    }
}
