/*
 * Loads events from one data store and turns them into three date-grouped appointment lists, one
 * per section, for a calendar view, plus one Informacion record from a second store. The
 * constructor starts both loads without awaiting them, and the refresh command reruns the event
 * load while toggling IsRefreshing. Each event load filters by section, flattens the citas and
 * sorts and groups them. It then either refills the existing collections or assigns new ones, so
 * bindings are notified either way. A tapped cita can open the DisenadorDetalleViewModel page
 * through the navigation service.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Resources;
using ObleNor.Services;
using ObleNor.Views;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    class CalendarioViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;
        readonly IDataStore<Evento> _dataStoreService;
        readonly IDataStore<Informacion> _dataStoreInformacionService;

        #region PROPERTIES

        /// <summary>
        /// Null until the first load that returns items; GetEventos assigns a new collection then
        /// and refills that same instance on later loads. The other two grouped collections follow
        /// the same rule.
        /// </summary>
        ObservableCollection<Grouping<DateTime, Cita>> _citasMellaVoGrouped;
        public ObservableCollection<Grouping<DateTime, Cita>> CitasMellaVoGrouped
        {
            get { return _citasMellaVoGrouped; }
            set
            {
                _citasMellaVoGrouped = value;
                OnPropertyChanged(nameof(CitasMellaVoGrouped));
            }
        }

        ObservableCollection<Grouping<DateTime, Cita>> _citasOFFGrouped;
        public ObservableCollection<Grouping<DateTime, Cita>> CitasOFFGrouped
        {
            get { return _citasOFFGrouped; }
            set
            {
                _citasOFFGrouped = value;
                OnPropertyChanged(nameof(CitasOFFGrouped));
            }
        }

        ObservableCollection<Grouping<DateTime, Cita>> _citasSAMSUNGEGOGrouped;
        public ObservableCollection<Grouping<DateTime, Cita>> CitasSAMSUNGEGOGrouped
        {
            get { return _citasSAMSUNGEGOGrouped; }
            set
            {
                _citasSAMSUNGEGOGrouped = value;
                OnPropertyChanged(nameof(CitasSAMSUNGEGOGrouped));
            }
        }

        Informacion _informacion;
        public Informacion Informacion
        {
            get { return _informacion; }
            set
            {
                _informacion = value;
                OnPropertyChanged(nameof(Informacion));
            }
        }

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        #endregion


        #region COMMANDS

        ICommand _verDisenadorCitaCommand;
        /// <summary>
        /// Expects the bound parameter to be a Cita, since the cast throws otherwise. Navigation
        /// starts only when DisenadorID has a value, passing that value, and the returned task is
        /// not awaited.
        /// </summary>
        public ICommand VerDisenadorCitaCommand => _verDisenadorCitaCommand ?? (_verDisenadorCitaCommand = new Command(param =>
        {
            var cita = (Cita)param;

            if (cita.DisenadorID.HasValue)
                _navigationService.NavigateToAsync<DisenadorDetalleViewModel>(cita.DisenadorID.Value);
        }));

        ICommand _refreshAllSeccionesCalendarioCommand;
        /// <summary>
        /// The bool from GetEventos is ignored. GetEventos catches its own errors, so IsRefreshing
        /// goes back to false after a failed load too.
        /// </summary>
        public ICommand RefreshAllSeccionesCalendarioCommand => _refreshAllSeccionesCalendarioCommand ?? (_refreshAllSeccionesCalendarioCommand = new Command(async param =>
        {
            IsRefreshing = true;
            await GetEventos();
            IsRefreshing = false;
        }));

        #endregion


        public CalendarioViewModel(INavigationService navigationService, IDataStore<Evento> dataStoreService, IDataStore<Informacion> dataStoreInformacionService)
        {
            _navigationService = navigationService;
            _dataStoreService = dataStoreService;
            _dataStoreInformacionService = dataStoreInformacionService;

            // Both loads are async void and start without being awaited, so the constructor
            // returns before any data arrives. The properties raise change notifications when
            // results land, and each method swallows its own exceptions.
            GetInformacion();
            GetData();
        }

        async void GetInformacion()
        {
            try
            {
                Informacion = await _dataStoreInformacionService.GetItemAsync(0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the constructor start GetEventos, which returns a Task, without awaiting it.
        /// </summary>
        async void GetData() => await GetEventos();

        /// <summary>
        /// Returns true when the store call and all regrouping finish, and false when anything
        /// throws inside the try. IsBusy is cleared in finally either way.
        /// </summary>
        async Task<bool> GetEventos()
        {
            bool result = false;
            IsBusy = true;

            try
            {
                var items = await _dataStoreService.GetItemsAsync(false);
                if (!items.IsNullOrEmpty())
                {
                    #region MELLAVO

                    var eventosMBFWM = items.Where(e => e.Seccion == AppResources.SECCION_MBFWM);

                    // Citas are sorted by Hora before grouping, and GroupBy keeps source order
                    // inside each group, so every day's list stays in Hora order; the groups are
                    // then sorted by their Fecha key. Example: (Fecha D2, Hora 10:00), (D1,
                    // 12:00), (D1, 09:00) become D1 [09:00, 12:00] followed by D2 [10:00].
                    var citasMBFWM = eventosMBFWM.SelectMany(e => e.Citas).OrderBy(CM => CM.Hora);
                    var citasMBFWMGroup = citasMBFWM.GroupBy(CM => CM.Fecha).Select(CMGroup => new Grouping<DateTime, Cita>(CMGroup.Key, CMGroup));
                    var newCitasMBFWMGrouped = citasMBFWMGroup.OrderBy(g => g.Key);

                    // A null or empty collection is replaced by a new one, which raises
                    // PropertyChanged. A non-empty one is cleared and refilled in place, so the
                    // bound view keeps the same instance. The deferred LINQ query above only runs
                    // when it is enumerated here.
                    if (!CitasMellaVoGrouped.IsNullOrEmpty())
                    {
                        CitasMellaVoGrouped.Clear();
                        CitasMellaVoGrouped.AddRange(newCitasMBFWMGrouped);
                    }
                    else
                        CitasMellaVoGrouped = new ObservableCollection<Grouping<DateTime, Cita>>(newCitasMBFWMGrouped);

                    #endregion

                    #region OFF

                    // Same steps as the previous section, with events filtered on SECCION_OFF.
                    var eventosOFF = items.Where(e => e.Seccion == AppResources.SECCION_OFF);

                    var citasOFF = eventosOFF.SelectMany(e => e.Citas).OrderBy(CO => CO.Hora);
                    var citasOFFGroup = citasOFF.GroupBy(CO => CO.Fecha).Select(CIGroup => new Grouping<DateTime, Cita>(CIGroup.Key, CIGroup));
                    var newCitasOFFGrouped = citasOFFGroup.OrderBy(g => g.Key);

                    if (!CitasOFFGrouped.IsNullOrEmpty())
                    {
                        CitasOFFGrouped.Clear();
                        CitasOFFGrouped.AddRange(newCitasOFFGrouped);
                    }
                    else
                        CitasOFFGrouped = new ObservableCollection<Grouping<DateTime, Cita>>(newCitasOFFGrouped);

                    #endregion

                    #region SAMSUNGEGO

                    // Same steps again, with events filtered on SECCION_SAMSUNGEGO.
                    var eventosSAMSUNGEGO = items.Where(e => e.Seccion == AppResources.SECCION_SAMSUNGEGO);

                    var citasSAMSUNGEGO = eventosSAMSUNGEGO.SelectMany(e => e.Citas).OrderBy(CE => CE.Hora);
                    var citasSAMSUNGEGOGroup = citasSAMSUNGEGO.GroupBy(CE => CE.Fecha).Select(CEGroup => new Grouping<DateTime, Cita>(CEGroup.Key, CEGroup));
                    var newCitasSAMSUNGEGOGrouped = citasSAMSUNGEGOGroup.OrderBy(g => g.Key);

                    if (!CitasSAMSUNGEGOGrouped.IsNullOrEmpty())
                    {
                        CitasSAMSUNGEGOGrouped.Clear();
                        CitasSAMSUNGEGOGrouped.AddRange(newCitasSAMSUNGEGOGrouped);
                    }
                    else
                        CitasSAMSUNGEGOGrouped = new ObservableCollection<Grouping<DateTime, Cita>>(newCitasSAMSUNGEGOGrouped);
                    #endregion
                }
                else
                {
                    // With no events, existing lists are emptied. The null-conditional calls cover
                    // collections that no earlier load has assigned, which are still null.
                    CitasMellaVoGrouped?.Clear();
                    CitasOFFGrouped?.Clear();
                    CitasSAMSUNGEGOGrouped?.Clear();
                }

                result = true;
            }
            catch
            {
            }
            finally
            {
                IsBusy = false;
            }

            return result;
        }
    }
}
