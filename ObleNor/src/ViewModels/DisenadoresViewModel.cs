/*
 * Loads all designers, sorts them by name, groups them by section and exposes each of the three
 * sections as a whole list, an indexed list and a Top and Bottom part for binding. The constructor
 * starts the designer and advert loads without awaiting them, so every section property reads null
 * or empty until GetDisenadores finishes. All section getters read the shared _disenadoresGrouped,
 * and the indexed getters pad an odd group in place with a placeholder designer of ID 0. Each load
 * or refresh has to read the padded indexed count into the section's capacity field before raising
 * Top and Bottom, because those getters split on that field. Selecting a designer opens its detail
 * page, and toggling a favourite raises Top and Bottom again so the bound lists are rebuilt.
 */
using ObleNor.Models;
using ObleNor.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using ObleNor.Extensions;
using ObleNor.Resources;
using ObleNor.Base;

namespace ObleNor.ViewModels
{
    /// <summary>
    /// View model behind the designers page; the navigation, designer, favourites and advert
    /// services are all given to the constructor.
    /// </summary>
    class DisenadoresViewModel : BaseViewModel
    {        
        /// <summary>
        /// Used only when a real designer (ID above 0) is selected, passing that designer's ID to
        /// the detail view model.
        /// </summary>
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Gives the full designer list for the first load and the list of one section for each
        /// refresh command.
        /// </summary>
        private readonly IDataStoreExtended<Disenador> _dataStoreService;
        /// <summary>
        /// Checks, adds and removes favourites by designer ID for FavoritoCommand.
        /// </summary>
        private readonly IFavoritosRepositoryService _repositoryService;
        private readonly IDataStore<Anuncio> _dataStoreAnunciosService;

        /// <summary>
        /// These hold the padded item count of each section, set in GetDisenadores and in each
        /// section's refresh. The Top and Bottom getters split on them, and they stay 0 until that
        /// load finishes.
        /// </summary>
        private int _capacityMBFWM = 0;
        /// <summary>
        /// Holds the padded count of the OFF group, written by GetDisenadores and
        /// RefreshDisenadoresOFFCommand.
        /// </summary>
        private int _capacityOFF = 0;
        /// <summary>
        /// Holds the padded count of the SAMSUNGEGO group, written by GetDisenadores and
        /// RefreshDisenadoresEGOCommand.
        /// </summary>
        private int _capacitySAMSUNGEGO = 0;

        private ObservableCollection<Anuncio> _anuncios;
        private ObservableCollection<Grouping<string, Disenador>> _disenadoresGrouped;
        private double _imageHeightRequest;

        /// <summary>
        /// Stays TimeSpan.Zero until the constructor copies App.ImageCacheDuration into it through
        /// the property.
        /// </summary>
        TimeSpan _imageCacheDuration = TimeSpan.Zero;

        /// <summary>
        /// Each Grouping is keyed by a section value; GetDisenadores adds an empty group for any
        /// missing key in _secciones, so after a non-empty load all three section keys are present.
        /// </summary>
        public ObservableCollection<Grouping<string, Disenador>> DisenadoresGrouped
        {
            get { return _disenadoresGrouped; }
            set
            {
                _disenadoresGrouped = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set once in the constructor from App.ImageGalleryHeightRequest; the setter raises a
        /// change so bound images pick it up.
        /// </summary>
        public double ImageHeightRequest
        {
            get { return _imageHeightRequest; }
            set
            {
                _imageHeightRequest = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan ImageCacheDuration
        {
            get { return _imageCacheDuration; }
            set
            {
                _imageCacheDuration = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The three section keys that GetDisenadores makes sure each have a group, even one with
        /// no designers.
        /// </summary>
        string[] _secciones = new string[] { AppResources.SECCION_MBFWM, AppResources.SECCION_OFF, AppResources.SECCION_SAMSUNGEGO };

        #region SECCION_MBFWM

        /// <summary>
        /// Returns the group object itself rather than a copy, so the placeholder added by
        /// DisenadoresMBFWMIndexed and a refresh's Clear and AddRange both show up here.
        /// </summary>
        public ObservableCollection<Disenador> DisenadoresMBFWM
        {
            get
            {
                if (_disenadoresGrouped == null)
                {
                    return null;
                }
                else
                {
                    return _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM);
                }
            }
        }

        /// <summary>
        /// Every read can change the data: an odd group gets one placeholder designer appended, so
        /// once it has been read the group always holds an even number of items.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresMBFWMIndexed
        {
            get
            {
                if (_disenadoresGrouped == null)
                {
                    return null;
                }
                else
                {
                    // The group is looked up again at each step; when the key is missing the
                    // padding step is skipped.
                    if (_disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM) != null)
                    {
                        // Example: 5 designers gives 5 % 2 = 1, so a placeholder is added and the
                        // group holds 6.
                        if (_disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM).Count % 2 != 0)
                        {
                            // The placeholder has ID 0 and empty texts; DisenadorSelectedCommand
                            // ignores it because it only acts on IDs above 0.
                            _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM).Add(new Disenador() { ID = 0, Descripcion = "", Nombre = "", Seccion = AppResources.SECCION_MBFWM });
                        }
                    }

                    // Built from the padded group, so the indexed list has the same even count
                    // that GetDisenadores and the refresh store in _capacityMBFWM.
                    return _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM).ToObservableIndexedCollection();
                }                
            }
        }

        /// <summary>
        /// Reading DisenadoresMBFWMIndexed here can pad the group, and the split uses
        /// _capacityMBFWM, not the current count, so the field must be set before this is read.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresMBFWMIndexed_Top
        {
            get
            {
                if (DisenadoresMBFWMIndexed == null)
                {
                    return null;
                }
                else
                {
                    // next is how many items Top takes and where Bottom starts.
                    int next = 0;
                    // With 2 or fewer items nothing is split: Top takes them all (for example 2
                    // gives next = 2) and Bottom is empty.
                    if (_capacityMBFWM > 2)
                    {
                        // Half the count is rounded up to an even number. Example: 6 gives 3,
                        // which is odd, so next = 4 and Top holds 4 while Bottom holds 2; 8 gives
                        // 4, so each holds 4; 10 gives 5, so next = 6 and Bottom holds 4.
                        if ((_capacityMBFWM / 2) % 2 == 0)
                        {
                            next = _capacityMBFWM / 2;
                        }
                        else
                        {
                            next = (_capacityMBFWM / 2) + 1;
                        }
                    }
                    else
                    {
                        next = _capacityMBFWM;
                    }


                    // Skip(0) starts at the first item, so Top is the first next items of the
                    // indexed list.
                    return DisenadoresMBFWMIndexed.Skip(0).Take(next).ToObservableCollection();
                }
            }
        }

        /// <summary>
        /// Works out next the same way as DisenadoresMBFWMIndexed_Top, so the two parts join
        /// without a gap or an overlap.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresMBFWMIndexed_Bottom
        {
            get
            {
                if (DisenadoresMBFWMIndexed == null)
                {
                    return null;
                }
                else
                {
                    int next = 0;
                    if (_capacityMBFWM > 2)
                    {
                        if ((_capacityMBFWM / 2) % 2 == 0)
                        {
                            next = _capacityMBFWM / 2;
                        }
                        else
                        {
                            next = (_capacityMBFWM / 2) + 1;
                        }
                    }
                    else
                    {
                        next = _capacityMBFWM;
                    }

                    // Takes what is left after Top, up to the stored capacity: with _capacityMBFWM
                    // = 6 it skips 4 and takes 2.
                    return DisenadoresMBFWMIndexed.Skip(next).Take(_capacityMBFWM - next).ToObservableCollection();
                }
            }
        }
        #endregion

        #region SECCION_OFF

        /// <summary>
        /// Returns the OFF group object itself, so padding and refresh changes to that group show
        /// up here.
        /// </summary>
        public ObservableCollection<Disenador> DisenadoresOFF
        {
            get
            {
                if (_disenadoresGrouped == null)
                {
                    return null;
                }
                else
                {
                    return _disenadoresGrouped.FirstOrDefault(d => d.Key == AppResources.SECCION_OFF);
                }
            }
        }

        /// <summary>
        /// Same as DisenadoresMBFWMIndexed for the OFF key: an odd group is padded in place with an
        /// ID 0 placeholder before it is indexed.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresOFFIndexed
        {
            get
            {
                if (_disenadoresGrouped == null)
                {
                    return null;
                }
                else
                {
                    if (_disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF) != null)
                    {
                        if (_disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF).Count % 2 != 0)
                        {
                            _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF).Add(new Disenador() { ID = 0, Descripcion = "", Nombre = "", Seccion = AppResources.SECCION_OFF });
                        }
                    }

                    return _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF).ToObservableIndexedCollection();
                }
            }
        }

        /// <summary>
        /// Splits on _capacityOFF as the MBFWM Top does: 2 or fewer all go to Top, otherwise half
        /// rounded up to an even number.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresOFFIndexed_Top
        {
            get
            {
                if (DisenadoresOFFIndexed == null)
                {
                    return null;
                }
                else
                {
                    int next = 0;
                    if (_capacityOFF > 2)
                    {
                        if ((_capacityOFF / 2) % 2 == 0)
                        {
                            next = _capacityOFF / 2;
                        }
                        else
                        {
                            next = (_capacityOFF / 2) + 1;
                        }
                    }
                    else
                    {
                        next = _capacityOFF;
                    }

                    return DisenadoresOFFIndexed.Skip(0).Take(next).ToObservableCollection();
                }
            }
        }

        /// <summary>
        /// Skips the Top count and takes _capacityOFF minus it, so with 10 items Top has 6 and
        /// Bottom has 4.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresOFFIndexed_Bottom
        {
            get
            {
                if (DisenadoresOFFIndexed == null)
                {
                    return null;
                }
                else
                {
                    int next = 0;
                    if (_capacityOFF > 2)
                    {
                        if ((_capacityOFF / 2) % 2 == 0)
                        {
                            next = _capacityOFF / 2;
                        }
                        else
                        {
                            next = (_capacityOFF / 2) + 1;
                        }
                    }
                    else
                    {
                        next = _capacityOFF;
                    }

                    return DisenadoresOFFIndexed.Skip(next).Take(_capacityOFF - next).ToObservableCollection();
                }
            }
        }
        #endregion

        #region SECCION_SAMSUNGEGO

        /// <summary>
        /// Returns the SAMSUNGEGO group object itself, or null before the first load.
        /// </summary>
        public ObservableCollection<Disenador> DisenadoresSAMSUNGEGO
        {
            get
            {
                if (_disenadoresGrouped == null)
                {
                    return null;
                }
                else
                {
                    return _disenadoresGrouped.FirstOrDefault(d => d.Key == AppResources.SECCION_SAMSUNGEGO);
                }
            }
        }

        /// <summary>
        /// Same padding as the other sections: an odd SAMSUNGEGO group gets an ID 0 placeholder
        /// appended before it is indexed.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresSAMSUNGEGOIndexed
        {
            get
            {
                if (_disenadoresGrouped == null)
                {
                    return null;
                }
                else
                {
                    if (_disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO) != null)
                    {
                        if (_disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO).Count % 2 != 0)
                        {
                            _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO).Add(new Disenador() { ID = 0, Descripcion = "", Nombre = "", Seccion = AppResources.SECCION_SAMSUNGEGO });
                        }
                    }

                    return _disenadoresGrouped.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO).ToObservableIndexedCollection();
                }
            }
        }

        /// <summary>
        /// Splits on _capacitySAMSUNGEGO: with 6 items next = 4, so Top has 4; with 2 items Top has
        /// both.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresSAMSUNGEGOIndexed_Top
        {
            get
            {
                if (DisenadoresSAMSUNGEGOIndexed == null)
                {
                    return null;
                }
                else
                {
                    int next = 0;
                    if (_capacitySAMSUNGEGO > 2)
                    {
                        if ((_capacitySAMSUNGEGO / 2) % 2 == 0)
                        {
                            next = _capacitySAMSUNGEGO / 2;
                        }
                        else
                        {
                            next = (_capacitySAMSUNGEGO / 2) + 1;
                        }
                    }
                    else
                    {
                        next = _capacitySAMSUNGEGO;
                    }

                    return DisenadoresSAMSUNGEGOIndexed.Skip(0).Take(next).ToObservableCollection();
                }
            }
        }

        /// <summary>
        /// Gives the rest after Top; with 2 or fewer items it skips everything and returns an empty
        /// collection.
        /// </summary>
        public ObservableCollection<Indexed<Disenador>> DisenadoresSAMSUNGEGOIndexed_Bottom
        {
            get
            {
                if (DisenadoresSAMSUNGEGOIndexed == null)
                {
                    return null;
                }
                else
                {
                    int next = 0;
                    if (_capacitySAMSUNGEGO > 2)
                    {
                        if ((_capacitySAMSUNGEGO / 2) % 2 == 0)
                        {
                            next = _capacitySAMSUNGEGO / 2;
                        }
                        else
                        {
                            next = (_capacitySAMSUNGEGO / 2) + 1;
                        }
                    }
                    else
                    {
                        next = _capacitySAMSUNGEGO;
                    }

                    return DisenadoresSAMSUNGEGOIndexed.Skip(next).Take(_capacitySAMSUNGEGO - next).ToObservableCollection();
                }
            }
        }
        #endregion

        /// <summary>
        /// The section of the tab that is shown: 0, 1 or 2, in the order of the tabs.
        /// </summary>
        public int IndexItemCategory { get; set; }

        /// <summary>
        /// Bound to the page's pull-to-refresh state; each refresh command sets it on entry and
        /// clears it in finally, even when the load throws.
        /// </summary>
        bool _isRefreshing;
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged();
            }
        }

        #region Commands

        ICommand _refreshDisenadoresMBFWMCommand;
        public ICommand RefreshDisenadoresMBFWMCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // instance.
                return _refreshDisenadoresMBFWMCommand ?? (_refreshDisenadoresMBFWMCommand = new Command(async param =>
                {
                    IsRefreshing = true;

                    try
                    {
                        // Only the MBFWM section is fetched again; the other groups are left as
                        // they are.
                        var disenadores = await _dataStoreService.GetItemsBySectionAsync(AppResources.SECCION_MBFWM);

                        // An empty or null result clears the group, so the section shows no
                        // designers rather than the old ones.
                        if (!disenadores.IsNullOrEmpty())
                        {
                            // Sorted by name so the refreshed group keeps the same order as the
                            // first load in GetDisenadores.
                            var disenadoresSortBy = disenadores.OrderBy(D => D.Nombre);

                            // The existing group is cleared and refilled in place rather than
                            // replaced, so DisenadoresMBFWM keeps returning the same object.
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM).Clear();
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM).AddRange(disenadoresSortBy);
                        }
                        else
                        {
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_MBFWM).Clear();
                        }

                        // The capacity used for the split is taken again from the padded list,
                        // so Top and Bottom hold every designer the refresh brought.
                        OnPropertyChanged(nameof(DisenadoresMBFWMIndexed));
                        _capacityMBFWM = DisenadoresMBFWMIndexed.Count;
                        OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Top));
                        OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Bottom));
                    }
                    catch
                    {

                    }
                    finally
                    {
                        IsRefreshing = false;
                    }
                }));
            }
        }

        ICommand _refreshDisenadoresOFFCommand;
        public ICommand RefreshDisenadoresOFFCommand
        {
            get
            {
                // Same steps as the MBFWM refresh, with the OFF key and _capacityOFF.
                return _refreshDisenadoresOFFCommand ?? (_refreshDisenadoresOFFCommand = new Command(async param =>
                {
                    IsRefreshing = true;

                    try
                    {
                        var disenadores = await _dataStoreService.GetItemsBySectionAsync(AppResources.SECCION_OFF);

                        if (!disenadores.IsNullOrEmpty())
                        {
                            var disenadoresSortBy = disenadores.OrderBy(D => D.Nombre);

                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF).Clear();
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF).AddRange(disenadoresSortBy);
                        }
                        else
                        {
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_OFF).Clear();
                        }

                        // Raised before the count is read; reading DisenadoresOFFIndexed pads the
                        // group if the refresh brought an odd number.
                        OnPropertyChanged(nameof(DisenadoresOFFIndexed));
                        _capacityOFF = DisenadoresOFFIndexed.Count;
                        OnPropertyChanged(nameof(DisenadoresOFFIndexed_Top));
                        OnPropertyChanged(nameof(DisenadoresOFFIndexed_Bottom));
                    }
                    catch
                    {

                    }
                    finally
                    {
                        IsRefreshing = false;
                    }
                }));
            }
        }

        ICommand _refreshDisenadoresEGOCommand;
        public ICommand RefreshDisenadoresEGOCommand
        {
            get
            {
                // Same steps as the MBFWM refresh, with the SAMSUNGEGO key and
                // _capacitySAMSUNGEGO.
                return _refreshDisenadoresEGOCommand ?? (_refreshDisenadoresEGOCommand = new Command(async param =>
                {
                    IsRefreshing = true;
                    try
                    {
                        var disenadores = await _dataStoreService.GetItemsBySectionAsync(AppResources.SECCION_SAMSUNGEGO);

                        if (!disenadores.IsNullOrEmpty())
                        {
                            var disenadoresSortBy = disenadores.OrderBy(D => D.Nombre);

                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO).Clear();
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO).AddRange(disenadoresSortBy);
                        }
                        else
                        {
                            DisenadoresGrouped?.FirstOrDefault(g => g.Key == AppResources.SECCION_SAMSUNGEGO).Clear();
                        }

                        OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed));
                        _capacitySAMSUNGEGO = DisenadoresSAMSUNGEGOIndexed.Count;
                        OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Top));
                        OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Bottom));
                    }
                    catch
                    {

                    }
                    finally
                    {
                        IsRefreshing = false;
                    }
                }));
            }
        }

        ICommand _refreshAllSeccionesDisenadoresCommand;
        public ICommand RefreshAllSeccionesDisenadoresCommand
        {
            get
            {
                return _refreshAllSeccionesDisenadoresCommand ?? (_refreshAllSeccionesDisenadoresCommand = new Command(async param =>
                {
                    IsRefreshing = true;

                    IsRefreshing = false;
                }));
            }
        }

        ICommand _disenadorSelectedCommand;
        public ICommand DisenadorSelectedCommand
        {
            get
            {
                // The parameter is cast to Indexed<Disenador>, so it must be an item from one of
                // the indexed lists.
                return _disenadorSelectedCommand ?? (_disenadorSelectedCommand = new Command(param =>
                {
                    var disenador = (Indexed<Disenador>)param;
                    // Placeholder designers have ID 0, so tapping a padding cell does nothing.
                    if (disenador.Item.ID > 0)
                    {
                        // The designer ID is passed to the detail view model; the returned task is
                        // not awaited before the subscription below is made.
                        _navigationService.NavigateToAsync<DisenadorDetalleViewModel>(disenador.Item.ID);
                        // Listens for a section value sent under "disenadorfavoritoseccion" so
                        // that a favourite change made on the detail page rebuilds that section's
                        // lists; OnLoading removes this subscription.
                        MessagingCenter.Subscribe<string>(this, "disenadorfavoritoseccion", (value) =>
                        {
                            // The value is matched against these literal strings, not against the
                            // AppResources keys; any other value raises nothing.
                            switch (value)
                            {
                                case "MellaVo":
                                    {
                                        OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Top));
                                        OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Bottom));

                                        break;
                                    }

                                case "OFF":
                                    {
                                        OnPropertyChanged(nameof(DisenadoresOFFIndexed_Top));
                                        OnPropertyChanged(nameof(DisenadoresOFFIndexed_Bottom));

                                        break;
                                    }

                                case "SAMSUNG EGO":
                                    {
                                        OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Top));
                                        OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Bottom));

                                        break;
                                    }
                            }                            
                        }, null);
                    }
                }));
            }
        }

        ICommand _favoritoCommand;
        public ICommand FavoritoCommand
        {
            get
            {
                // Toggles the favourite state of the tapped designer and then makes its section's
                // lists rebind.
                return _favoritoCommand ?? (_favoritoCommand = new Command(async param =>
                {
                    var disenador = (Indexed<Disenador>)param;
                    try
                    {
                        // The repository is checked first, so one tap adds a missing favourite and
                        // the next tap removes it.
                        if (!await _repositoryService.IsFavorito(disenador.Item.ID))
                        {
                            // The stored name is Nombre and Apellidos joined by one space, and
                            // Boceto is stored as the photo.
                            await _repositoryService.AddFavorito(new Favorito() { DisenadorID = disenador.Item.ID, Nombre = disenador.Item.Nombre + " " + disenador.Item.Apellidos, Foto = disenador.Item.Boceto });
                        }
                        else
                        {
                            await _repositoryService.RemoveFavorito(disenador.Item.ID);
                        }

                        // The designer's Seccion is matched against literal strings; a value that
                        // matches no case changes the favourite but raises no property change.
                        switch (disenador.Item.Seccion)
                        {
                            case "MellaVo":
                                {
                                    OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Top));
                                    OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Bottom));

                                    break;
                                }

                            case "OFF":
                                {
                                    OnPropertyChanged(nameof(DisenadoresOFFIndexed_Top));
                                    OnPropertyChanged(nameof(DisenadoresOFFIndexed_Bottom));

                                    break;
                                }

                            case "SAMSUNG EGO":
                                {
                                    OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Top));
                                    OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Bottom));

                                    break;
                                }
                        }
                    }
                    catch
                    {

                    }
                }));
            }
        }

        #endregion

        /// <summary>
        /// The constructor copies the image settings and starts both loads without waiting for
        /// them, so it returns before any data is there.
        /// </summary>
        public DisenadoresViewModel(INavigationService navigationService, IDataStoreExtended<Disenador> dataStoreService, IFavoritosRepositoryService repositoryService, IDataStore<Anuncio> dataStoreAnunciosService)
        {
            _navigationService = navigationService;
            _dataStoreService = dataStoreService;
            _repositoryService = repositoryService;
            _dataStoreAnunciosService = dataStoreAnunciosService;

            // Both values come from static members of App, so every instance of this view model
            // starts with the same settings.
            ImageHeightRequest = App.ImageGalleryHeightRequest;
            ImageCacheDuration = App.ImageCacheDuration;

            GetDisenadores();
            GetAnuncios();
        }

        /// <summary>
        /// async void, so callers cannot await it; its errors are caught here and IsBusy is cleared
        /// in finally.
        /// </summary>
        async void GetDisenadores()
        {
            IsBusy = true;
            try
            {
                // Fetches every designer at once; the section refresh commands fetch one section
                // each.
                var disenadores = await _dataStoreService.GetItemsAsync(true);

                if (!disenadores.IsNullOrEmpty())
                {
                    // Sorting before grouping keeps each group in name order, since GroupBy keeps
                    // the order of the items within each group.
                    var disenadoresGrouped = disenadores.OrderBy(D => D.Nombre).GroupBy(D => D.Seccion).Select(DGroup => new Grouping<string, Disenador>(DGroup.Key, DGroup));

                    // The first load creates the collection through the setter, which raises
                    // DisenadoresGrouped; later loads reuse the same collection.
                    if (DisenadoresGrouped == null)
                    {
                        DisenadoresGrouped = new ObservableCollection<Grouping<string, Disenador>>(disenadoresGrouped);
                    }
                    else
                    {
                        DisenadoresGrouped.Clear();
                        DisenadoresGrouped.AddRange(disenadoresGrouped);
                    }

                    // Adds an empty group for each key in _secciones that no designer uses, so
                    // each section property finds a group.
                    foreach (string seccion in _secciones.Where(s => !DisenadoresGrouped.Select(g => g.Key).Any(_s => _s == s)))
                    {
                        DisenadoresGrouped.Add(new Grouping<string, Disenador>(seccion, new List<Disenador>()));
                    }
                }
                else
                {
                    // With no designers, any existing groups are removed.
                    DisenadoresGrouped?.Clear();
                }

                // Each capacity is read from the indexed list, which pads an odd group first, and
                // only then are Top and Bottom raised, since they split on that field.
                _capacityMBFWM = DisenadoresMBFWMIndexed.Count;
                OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Top));
                OnPropertyChanged(nameof(DisenadoresMBFWMIndexed_Bottom));

                _capacityOFF = DisenadoresOFFIndexed.Count;
                OnPropertyChanged(nameof(DisenadoresOFFIndexed_Top));
                OnPropertyChanged(nameof(DisenadoresOFFIndexed_Bottom));

                _capacitySAMSUNGEGO = DisenadoresSAMSUNGEGOIndexed.Count;            
                OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Top));
                OnPropertyChanged(nameof(DisenadoresSAMSUNGEGOIndexed_Bottom));

                // Sends the three padded counts as one tuple under "disenadoresagrupados", in
                // MBFWM, OFF, SAMSUNGEGO order.
                MessagingCenter.Send(new Tuple<int, int, int>(_capacityMBFWM, _capacityOFF, _capacitySAMSUNGEGO), "disenadoresagrupados");
            }
            catch
            {

            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads the adverts and hands them to the shared PublicidadViewModel rather than keeping
        /// them here.
        /// </summary>
        async void GetAnuncios()
        {
            try
            {
                // Fetches the full advert list, passing false to GetItemsAsync.
                IEnumerable<Anuncio> anuncios = await _dataStoreAnunciosService.GetItemsAsync(false);
                // The PublicidadViewModel is resolved through LocatorBase, and SetAnuncios
                // receives the list as it was returned.
                LocatorBase.Resolve<PublicidadViewModel>().SetAnuncios(anuncios);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs the base OnLoading first, then drops the section message handler that
        /// DisenadorSelectedCommand subscribes.
        /// </summary>
        public override void OnLoading()
        {
            base.OnLoading();

            // Unsubscribing by this instance and message name removes the handler, so a message
            // sent while the page is loading raises nothing here.
            MessagingCenter.Unsubscribe<string>(this, "disenadorfavoritoseccion");
        }
    }
}
