/*
 * Loads the street style photos from the data store when constructed and on pull-to-refresh, and
 * opens a tapped photo full screen. Loaded photos fill Fotos, are padded to an even count and
 * reach the grid through FotosIndexed, which is rebuilt on each read and announced after every
 * load. IsBusy covers the first load and IsRefreshing the refresh.
 */
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    class StreetStyleViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;
        readonly IDataStore<FotoColeccionStreetStyle> _dataStoreService;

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

        ObservableCollection<FotoColeccionStreetStyle> _fotos;
        public ObservableCollection<FotoColeccionStreetStyle> Fotos
        {
            get => _fotos;
            set
            {
                _fotos = value;
                OnPropertyChanged(nameof(Fotos));
            }
        }

        /// <summary>
        /// A new indexed copy of _fotos is built on each read, so the view sees changes only after
        /// a change for this property is raised.
        /// </summary>
        public ObservableCollection<Indexed<FotoColeccionStreetStyle>> FotosIndexed => 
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
                // The parameter must be an Indexed wrapper from FotosIndexed. The blank padding
                // entry has a null Foto and opens nothing.
                FotoColeccionStreetStyle foto = ((Indexed<FotoColeccionStreetStyle>)param).Item;
                if (foto.Foto != null)
                {
                    // The enlarged image is preferred, with the regular one as fallback. The
                    // string passed becomes FotoCompletaViewModel's navigation data.
                    if (foto.FotoAmpliada != null)
                        _navigationService.NavigateToAsync<FotoCompletaViewModel>(
                            foto.FotoAmpliada);
                    else
                        _navigationService.NavigateToAsync<FotoCompletaViewModel>(
                            foto.Foto);
                }
            }));

        ICommand _refreshStreetStyleCommand;
        public ICommand RefreshStreetStyleCommand => _refreshStreetStyleCommand ??
            (_refreshStreetStyleCommand = new Command<object>(async (param) =>
            {
                IsRefreshing = true;
                await GetStreetStyle(true);
                IsRefreshing = false;
            }));
        #endregion

        public StreetStyleViewModel(INavigationService navigationService,
            IDataStore<FotoColeccionStreetStyle> dataStoreService)
        {
            _navigationService = navigationService;
            _dataStoreService = dataStoreService;

            ImageHeightRequest = App.ImageGalleryHeightRequest;
            ImageCacheDuration = App.ImageCacheDuration;

            // GetData is async void, so the constructor returns before the photos are loaded.
            GetData();
        }

        async void GetData() => await GetStreetStyle(false);

        async Task<bool> GetStreetStyle(bool refresh)
        {
            bool response = false;
            // The busy indicator is shown only for the initial load, and finally clears it either
            // way.
            IsBusy = !refresh;

            try
            {
                // The refresh flag is passed on as forceRefresh: true on pull-to-refresh, false on
                // the first load.
                var fotosStreetStyle = await _dataStoreService.GetItemsAsync(refresh);

                // A null or empty result clears any photos already shown.
                if (!fotosStreetStyle.IsNullOrEmpty())
                {
                    // The first load creates the collection; later loads clear and refill the same
                    // instance.
                    if (Fotos == null)
                        Fotos = fotosStreetStyle.ToObservableCollection();
                    else
                    {
                        Fotos.Clear();
                        Fotos.AddRange(fotosStreetStyle);
                    }

                    //Si el resultado es impar, añade un espacio en blanco para imprimir correctamente en el Grid respetando la disposición por filas
                    if (Fotos.Count % 2 != 0)
                        Fotos.Add(new FotoColeccionStreetStyle { Foto = null, FotoAmpliada = null });
                }
                else
                    Fotos?.Clear();

                // Raised after padding so the grid gets the final list: 7 photos become 8 items in
                // four rows of two. It is also raised when the list was cleared.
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
