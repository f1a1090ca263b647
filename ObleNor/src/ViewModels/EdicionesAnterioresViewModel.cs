/*
 * Loads the photo collection of past editions from the data store when constructed and again on
 * pull-to-refresh, and lets the user open one photo full screen. Results are copied into Fotos and
 * padded to an even count. The grid sees them through FotosIndexed, which is rebuilt on every read
 * and announced after each load. IsBusy covers the first load and IsRefreshing the refresh
 * gesture.
 */
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Resources;
using ObleNor.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    class EdicionesAnterioresViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;
        readonly IDataStore<FotoColeccionEdicionesAnteriores> _dataStoreService;

        #region Binding Properties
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

        TimeSpan _imageCacheDuration = TimeSpan.Zero;
        public TimeSpan ImageCacheDuration
        {
            get => _imageCacheDuration;
            set
            {
                _imageCacheDuration = value;
                OnPropertyChanged(nameof(ImageCacheDuration));
            }
        }

        ObservableCollection<FotoColeccionEdicionesAnteriores> _fotos;
        public ObservableCollection<FotoColeccionEdicionesAnteriores> Fotos
        {
            get => _fotos;
            set
            {
                _fotos = value;
                OnPropertyChanged(nameof(Fotos));
            }
        }

        /// <summary>
        /// A new indexed collection is built from _fotos on each read, so changes inside Fotos
        /// reach the view only after a change for this property is raised.
        /// </summary>
        public ObservableCollection<Indexed<FotoColeccionEdicionesAnteriores>> FotosIndexed =>
            _fotos.ToObservableIndexedCollection();

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }
        #endregion

        #region Commands
        ICommand _verFotoCommand;
        public ICommand VerFotoCommand => _verFotoCommand ??
            (_verFotoCommand = new Command<object>(param =>
            {
                // The parameter must be an Indexed wrapper as produced by FotosIndexed. The blank
                // padding entry has a null Foto, so tapping it opens nothing.
                FotoColeccionEdicionesAnteriores foto = ((Indexed<FotoColeccionEdicionesAnteriores>)param).Item;
                if (foto.Foto != null)
                {
                    // The enlarged image is preferred and the regular one is the fallback. The
                    // chosen string becomes the navigation data that FotoCompletaViewModel reads.
                    if (foto.FotoAmpliada != null)
                        _navigationService.NavigateToAsync<FotoCompletaViewModel>(
                            foto.FotoAmpliada);
                    else
                        _navigationService.NavigateToAsync<FotoCompletaViewModel>(
                            foto.Foto);
                }
            }));

        ICommand _refreshEdicionesAnterioresCommand;
        public ICommand RefreshEdicionesAnterioresCommand => _refreshEdicionesAnterioresCommand ??
            (_refreshEdicionesAnterioresCommand = new Command<object>(async (param) =>
            {
                IsRefreshing = true;
                await GetEdicionesAnteriores(true);
                IsRefreshing = false;
            }));
        #endregion

        public EdicionesAnterioresViewModel(INavigationService navigationService,
            IDataStore<FotoColeccionEdicionesAnteriores> dataStoreService)
        {
            _navigationService = navigationService;
            _dataStoreService = dataStoreService;

            ImageHeightRequest = App.ImageGalleryHeightRequest;
            ImageCacheDuration = App.ImageCacheDuration;

            // GetData is async void, so the constructor returns before the photos arrive.
            GetData();
        }

        async void GetData() => await GetEdicionesAnteriores(false);

        async Task<bool> GetEdicionesAnteriores(bool refresh)
        {
            bool response = false;
            // The busy indicator shows only on the first load; during a refresh, IsRefreshing
            // plays that role. The finally block clears IsBusy in both cases.
            IsBusy = !refresh;

            try
            {      
                var fotosEdicionesAnteriores = await _dataStoreService.GetItemsAsync();

                // A null or empty result clears the photos already shown instead of keeping them.
                if (!fotosEdicionesAnteriores.IsNullOrEmpty())
                {
                    // The first load creates the collection; later loads clear and refill the same
                    // instance.
                    if (Fotos == null)
                        Fotos = fotosEdicionesAnteriores.ToObservableCollection();
                    else
                    {
                        Fotos.Clear();
                        Fotos.AddRange(fotosEdicionesAnteriores);
                    }

                    //Si el resultado es impar, añade un espacio en blanco para imprimir correctamente en el Grid respetando la disposición por filas
                    if (Fotos.Count % 2 != 0)
                        Fotos.Add(new FotoColeccionEdicionesAnteriores { Foto = null, FotoAmpliada = null });
                }
                else
                    Fotos?.Clear();

                // Raised after padding so the grid gets the final list, for example 5 photos
                // become 6 items in three rows of two. It is also raised when the list was
                // cleared.
                OnPropertyChanged(nameof(FotosIndexed));
            }
            catch
            {
            }
            finally
            {
                IsBusy = false;
            }

            return response;
        }
    }
}
