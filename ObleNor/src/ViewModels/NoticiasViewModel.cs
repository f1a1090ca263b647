/*
 * Loads the news list from the data store when constructed and on pull-to-refresh, and opens the
 * detail page for a tapped item. Results are copied into Noticias, and the same collection is
 * reused after the first load. IsBusy marks the first load and IsRefreshing the refresh.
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
    class NoticiasViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;
        readonly IDataStore<Noticia> _dataStoreService;

        #region Binding Properties
        ObservableCollection<Noticia> _noticias;
        public ObservableCollection<Noticia> Noticias
        {
            get => _noticias;
            set
            {
                _noticias = value;
                OnPropertyChanged(nameof(Noticias));
            }
        }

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
        ICommand _verNoticiaCommand;
        public ICommand VerNoticiaCommand => _verNoticiaCommand ??
            (_verNoticiaCommand = new Command<object>((param) => 
            {
                // The tapped Noticia itself is the navigation data that NoticiaDetalleViewModel
                // reads.
                _navigationService.NavigateToAsync<NoticiaDetalleViewModel>((Noticia)param);
            }));

        ICommand _refreshNoticiasCommand;
        public ICommand RefreshNoticiasCommand => _refreshNoticiasCommand ??
            (_refreshNoticiasCommand = new Command<object>(async (param) =>
            {
                IsRefreshing = true;
                await GetNoticias(true);
                IsRefreshing = false;
            }));
        #endregion

        public NoticiasViewModel(INavigationService navigationService,
            IDataStore<Noticia> dataStoreService)
        {
            _navigationService = navigationService;
            _dataStoreService = dataStoreService;

            // GetData is async void, so construction finishes before the news arrive.
            GetData();
        }

        async void GetData() => await GetNoticias(false);

        async Task<bool> GetNoticias(bool refresh)
        {
            bool response = false;
            // Only the initial load sets IsBusy, and the finally block clears it whatever happens.
            IsBusy = !refresh;

            try
            {
                var noticias = await _dataStoreService.GetItemsAsync();

                // A null or empty result clears any news already shown.
                if (!noticias.IsNullOrEmpty())
                {
                    // The first load assigns a new collection; later loads clear and refill the
                    // same instance, so bindings keep it.
                    if (Noticias == null)
                        Noticias = noticias.ToObservableCollection();
                    else
                    {
                        Noticias.Clear();
                        Noticias.AddRange(noticias);
                    }

                    // True is returned only when items were loaded; an empty result or a caught
                    // exception leaves it false.
                    response = true;
                }
                else
                    Noticias?.Clear();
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
