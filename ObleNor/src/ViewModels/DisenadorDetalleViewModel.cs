/*
 * Backs a designer detail page. The constructor copies layout sizes from App and starts
 * GetDisenador without awaiting it. GetDisenador reads the designer id from the navigation
 * service, loads the designer, groups its appointments by date, flags the video, and reads the
 * favorite state. Once the first appointment date has arrived, it starts loading the collection
 * photos. If the designer is missing, it clears the favorite and navigates back. The three
 * commands toggle the favorite, open a photo full screen, or open a social link, and
 * MessagingCenter messages tell the views about each change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Services;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    internal class DisenadorDetalleViewModel : BaseViewModel
    {
        #region Members

        private readonly INavigationService _navigationService;
        private readonly IDataStore<Disenador> _dataStoreService;
        private readonly IFavoritosRepositoryService _repositoryService;
        /// <summary>
        /// Photo store queried by the designer's identifier string, not by the numeric id.
        /// </summary>
        private readonly IDataStoreWCExtended<FotoColeccionDisenador> _dataStoreWCExtended;

        private string _navitationData = string.Empty;

        /// <summary>
        /// Designer id unboxed from the navigation data; it is reused for the favorite lookup,
        /// removal and messages.
        /// </summary>
        private long _id;

        private Disenador _disenador;
        private bool _isFavorito;

        private double _imagePortadaHeightRequest;
        private double _videoHeightRequest;
        private double _imageHeightRequest;
        /// <summary>
        /// Zero until the constructor copies App.ImageCacheDuration.
        /// </summary>
        private TimeSpan _imageCacheDuration = TimeSpan.Zero;

        /// <summary>
        /// One group per appointment date, groups ascending by date and appointments inside each
        /// group ascending by hour.
        /// </summary>
        private ObservableCollection<Grouping<DateTime, CitaDisenador>> _citasGrouped;
        private ObservableCollection<FotoColeccion> _fotos;
        private bool _isVideoAvailable;
        /// <summary>
        /// Starts true and becomes false when a video URL exists or the first appointment date has
        /// arrived.
        /// </summary>
        private bool _isColeccionEmpty = true;
        private bool _isColeccionLoading;
        /// <summary>
        /// Set only when the photo lookup returns null or no items; an exception leaves it false.
        /// </summary>
        private bool _noFotosColeccion;

        #endregion Members

        #region Properties

        public Disenador Disenador
        {
            get { return _disenador; }
            set
            {
                _disenador = value;
                OnPropertyChanged(nameof(Disenador));
            }
        }

        public bool IsFavorito
        {
            get { return _isFavorito; }
            set
            {
                _isFavorito = value;
                OnPropertyChanged(nameof(IsFavorito));
            }
        }

        public double ImagePortadaHeightRequest
        {
            get { return _imagePortadaHeightRequest; }
            set
            {
                _imagePortadaHeightRequest = value;
                OnPropertyChanged(nameof(ImagePortadaHeightRequest));
            }
        }

        public double VideoHeightRequest
        {
            get { return _videoHeightRequest; }
            set
            {
                _videoHeightRequest = value;
                OnPropertyChanged(nameof(VideoHeightRequest));
            }
        }

        public double ImageHeightRequest
        {
            get { return _imageHeightRequest; }
            set
            {
                _imageHeightRequest = value;
                OnPropertyChanged(nameof(ImageHeightRequest));
            }
        }

        public TimeSpan ImageCacheDuration
        {
            get { return _imageCacheDuration; }
            set
            {
                _imageCacheDuration = value;
                OnPropertyChanged(nameof(ImageCacheDuration));
            }
        }

        public ObservableCollection<Grouping<DateTime, CitaDisenador>> CitasGrouped
        {
            get { return _citasGrouped; }
            set
            {
                _citasGrouped = value;
                OnPropertyChanged(nameof(CitasGrouped));
            }
        }

        public ObservableCollection<FotoColeccion> Fotos
        {
            get { return _fotos; }
            set
            {
                _fotos = value;
                OnPropertyChanged(nameof(Fotos));
            }
        }
        /// <summary>
        /// Rebuilt from Fotos on every read; the Fotos setter notifies only Fotos, so
        /// GetColeccionDisenador raises this name itself after filling the photos.
        /// </summary>
        public ObservableCollection<Indexed<FotoColeccion>> FotosIndexed => Fotos.ToObservableIndexedCollection();

        public bool IsVideoAvailable
        {
            get { return _isVideoAvailable; }
            set
            {
                _isVideoAvailable = value;
                OnPropertyChanged(nameof(IsVideoAvailable));
            }
        }

        public bool IsColeccionEmpty
        {
            get { return _isColeccionEmpty; }
            set
            {
                _isColeccionEmpty = value;
                OnPropertyChanged(nameof(IsColeccionEmpty));
            }
        }

        public bool IsColeccionLoading
        {
            get { return _isColeccionLoading; }
            set
            {
                _isColeccionLoading = value;
                OnPropertyChanged(nameof(IsColeccionLoading));
            }
        }

        public bool NoFotosColeccion
        {
            get { return _noFotosColeccion; }
            set
            {
                _noFotosColeccion = value;
                OnPropertyChanged(nameof(NoFotosColeccion));
            }
        }

        #endregion Properties

        #region Commands

        private ICommand _favoritoCommand;

        /// <summary>
        /// Each command is created on first read and the same instance is returned afterwards.
        /// </summary>
        public ICommand FavoritoCommand => _favoritoCommand ??
            (_favoritoCommand = new Command(FavoritoAction));

        private ICommand _verFotoCommand;

        public ICommand VerFotoCommand => _verFotoCommand ??
            (_verFotoCommand = new Command(VerFotoAction));

        private ICommand _openURLRedSocialCommand;

        public ICommand OpenURLRedSocialCommand => _openURLRedSocialCommand ??
            (_openURLRedSocialCommand = new Command(OpenURLRedSocialAction));

        #endregion Commands

        #region Constructor

        public DisenadorDetalleViewModel(INavigationService navigationService,
        IDataStoreExtended<Disenador> dataStoreService,
        IFavoritosRepositoryService repositoryService,
        IDataStoreWCExtended<FotoColeccionDisenador> dataStoreWCExtendedService)
        {
            _navigationService = navigationService;
            _dataStoreService = dataStoreService;
            _repositoryService = repositoryService;
            _dataStoreWCExtended = dataStoreWCExtendedService;

            // Sizes are copied once, so later changes to the App values do not reach this
            // instance.
            ImagePortadaHeightRequest = App.ImagePortadaHeightRequest;
            VideoHeightRequest = App.VideoCollectionHeightRequest;
            ImageHeightRequest = App.ImageGalleryHeightRequest;
            ImageCacheDuration = App.ImageCacheDuration;
            // Returns before any data arrives; bound properties fill in later through their change
            // notifications.
            GetDisenador();
        }

        #endregion Constructor

        #region Implements

        /// <summary>
        /// async void, so callers cannot await it; exceptions end in the empty catch and leave the
        /// remaining properties at their defaults.
        /// </summary>
        private async void GetDisenador()
        {
            IsBusy = true;
            try
            {
                // With no navigation data nothing is loaded and only IsBusy toggles.
                if (_navigationService.NavigationData != null)
                {
                    // The unboxing cast needs a boxed long; any other type throws
                    // InvalidCastException, which the catch swallows, leaving Disenador null.
                    _id = (long)_navigationService.NavigationData;

                    Disenador = await _dataStoreService.GetItemAsync(_id);
                    if (Disenador != null)
                    {
                        // Sorting by hour before GroupBy keeps that order inside each group, since
                        // GroupBy preserves element order. Example: appointments Mar 2 10:00, Mar
                        // 1 18:00 and Mar 1 09:00 give the groups Mar 1 [09:00, 18:00] and Mar 2
                        // [10:00].
                        CitasGrouped = (Disenador.Citas.OrderBy(C => C.Hora).GroupBy(C => C.Fecha)
                            .Select(CGroup => new Grouping<DateTime, CitaDisenador>(CGroup.Key, CGroup)))
                            .ToObservableCollection().OrderBy(cg => cg.Key).ToObservableCollection();

                        // A video makes the collection area visible whatever the appointment
                        // dates; the message carries the URL itself for the view to load.
                        if (!string.IsNullOrEmpty(Disenador.UrlVideo))
                        {
                            IsVideoAvailable = true;
                            IsColeccionEmpty = false;
                            MessagingCenter.Send(Disenador.UrlVideo, "videocoleccionready");
                        }

                        IsFavorito = await _repositoryService.IsFavorito(_id);       
                        
                        // comprobamos la fecha de la primera cita, para mostrar la coleccion si ya se celebro el desfile
                        var fisrtCita = CitasGrouped.FirstOrDefault();
                        if (fisrtCita != null)
                        {
                            // Because the groups are sorted ascending, Key is the earliest
                            // appointment date. Example: yesterday or today starts the photo load,
                            // tomorrow does not.
                            var fechaPrimeraCita = CitasGrouped.FirstOrDefault().Key;
                            if (fechaPrimeraCita.Date <= DateTime.Now.Date)
                            {
                                IsColeccionEmpty = false;
                                // This is not awaited, so GetDisenador and IsBusy finish before the
                                // photos arrive. It stays on this thread, which sets the bound
                                // properties Fotos and IsColeccionLoading.
                                GetColeccionDisenador(Disenador.IdentificadorWebCenter);
                            }
                        }
                    }
                    else
                    {
                        // No designer came back for this id, so it is dropped from favorites, its
                        // id is broadcast so lists can update, and the page closes without
                        // animation.
                        await _repositoryService.RemoveFavorito(_id);
                        MessagingCenter.Send(_id.ToString(), "disenadorfavoritoid");
                        await _navigationService.NavigateBackAsync(false);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on success, on the not-found path and after a swallowed exception.
                IsBusy = false;
            }
        }

        /// <summary>
        /// An empty or null identifier returns at once without touching IsColeccionLoading.
        /// </summary>
        private async Task<bool> GetColeccionDisenador(string identificadorWebCenter)
        {
            if (string.IsNullOrEmpty(identificadorWebCenter))
                return false;

            IsColeccionLoading = true;
            var result = false;

            try
            {
                var fotos = await _dataStoreWCExtended.GetItemsByWCIdentiferAsync(identificadorWebCenter);
                if (!fotos.IsNullOrEmpty())
                {
                    // Fotos is replaced with a new collection rather than filled in place, so the
                    // setter's notification fires.
                    Fotos = new ObservableCollection<FotoColeccion>(fotos);

                    // numero de fotos debe ser par, por si en el ultimo elemento de la fila no hay foto(maquillar para las miniaturas)
                    if (Fotos.Count % 2 != 0) Fotos.Add(new FotoColeccion { Foto = null, FotoAmpliada = null });

                    // The count is sent after padding. Example: 5 photos become 6 and the message
                    // carries "6".
                    OnPropertyChanged(nameof(FotosIndexed));
                    MessagingCenter.Send(_fotos.Count.ToString(), "fotosocoleccionready");
                }
                else
                    NoFotosColeccion = true;

            }
            catch
            {
            }
            finally
            {
                // Cleared whether photos were found, none came back, or the lookup threw.
                IsColeccionLoading = false;
            }

            return result;
        }

        #endregion Implements

        #region Actions

        /// <summary>
        /// Flips the flag first so the UI updates at once, then writes the repository; an exception
        /// raised during this method reverts the flag.
        /// </summary>
        private void FavoritoAction()
        {
            if (Disenador == null)
                return;

            try
            {
                IsFavorito = !_isFavorito;
                if (IsFavorito)
                {
                    // The stored name is Nombre and Apellidos joined by one space, and the stored
                    // picture is the Boceto field.
                    _repositoryService.AddFavorito(new Favorito
                    {
                        DisenadorID = Disenador.ID,
                        Nombre = Disenador.Nombre + " " + Disenador.Apellidos,
                        Foto = Disenador.Boceto
                    });
                }
                else
                {
                    _repositoryService.RemoveFavorito(Disenador.ID);
                }

                // enviamso los mensaje para que se actualize el indicador de favorito en la lista
                // Solo se envia informacion del diseñador, cuando la accion se ha ejecutado desde la vista detalle
                // pero no cuando nos llega el mensaje de actualizacion de la lista de favoritos (para que no haga recursivo entre las paginas disenador-favoritos)
                if (Disenador.Seccion != null) MessagingCenter.Send(Disenador.Seccion, "disenadorfavoritoseccion");
                // Sent after both adding and removing, with the id as a string, the same message
                // GetDisenador sends for a missing designer.
                MessagingCenter.Send(Disenador.ID.ToString(), "disenadorfavoritoid");
            }
            catch
            {
                // Reverts to the value held before the toggle.
                IsFavorito = !_isFavorito;
            }
        }

        /// <summary>
        /// Expects an Indexed&lt;FotoColeccion&gt; from FotosIndexed; a null or other parameter
        /// makes the cast yield null and the Item access throw. The padding entry has Foto null, so
        /// tapping it does nothing.
        /// </summary>
        private void VerFotoAction(object param)
        {
            // se galeria salir la imagen pequeña, se ha puesto la mas grande para que 
            // se vea mejor, comprobamos antes de ralizar la navegacion

            var item = (param as Indexed<FotoColeccion>).Item;

            // Only real photos navigate; the video is paused first so it does not keep playing
            // under the full-screen page.
            if (item.Foto != null)
            {
                // pausamos el video
                MessagingCenter.Send("true", "pausevideo");

                // si Foto ampliada es null pasamos la imagen miniatura
                if (item.FotoAmpliada != null)
                {
                    // pasamos por parametro las dos URLs(primero la imagen ampliada, si nos llega null, se pasaria la otra)
                    _navigationService.NavigateToAsync<FotoCompletaViewModel>(item.FotoAmpliada);
                    // Returning here keeps the thumbnail URL from starting a second navigation.
                    return;
                }
                _navigationService.NavigateToAsync<FotoCompletaViewModel>(item.Foto);
            }
        }

        /// <summary>
        /// Turns the parameter's string form into a Uri; a malformed string throws
        /// UriFormatException, which the catch swallows, so nothing opens.
        /// </summary>
        private void OpenURLRedSocialAction(object param)
        {
            if (param == null)
                return;

            try
            {
                Device.OpenUri(new Uri(param.ToString()));
            }
            catch
            {
            }
        }

        #endregion Actions

    }
}
