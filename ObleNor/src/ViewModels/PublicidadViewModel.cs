/*
 * Holds the ads shown in the advertising area. The list is pushed in from outside through
 * SetAnuncios rather than fetched here. When ads arrive it sets IsDataReady and broadcasts their
 * count; when none do, it collapses the area's height. OpenURLAnuncioCommand opens CurrenLink,
 * which is set from outside, in the system's handler for that URI.
 */
using ObleNor.Extensions;
using ObleNor.Models;
using ObleNor.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace ObleNor.ViewModels
{
    class PublicidadViewModel : BaseViewModel
    {
        readonly IDataStore<Anuncio> _dataStoreService;

        #region Commands
        ICommand _openURLAnuncioCommand;
        public ICommand OpenURLAnuncioCommand => _openURLAnuncioCommand ??
            (_openURLAnuncioCommand = new Command(() => 
            {
                // A null or empty link does nothing.
                if (string.IsNullOrEmpty(CurrenLink))
                    return;

                // A malformed link makes the Uri constructor throw. The catch ignores that, as it
                // does any failure to open.
                try
                {
                    Device.OpenUri(new System.Uri(CurrenLink));
                }
                catch { /* Nothing to do */ }
            }));
        #endregion

        #region Binding Properties
        ObservableCollection<Anuncio> _anuncios;
        public ObservableCollection<Anuncio> Anuncios
        {
            get => _anuncios;
            set 
            {
                _anuncios = value;
                OnPropertyChanged(nameof(Anuncios));
            }
        }

        bool _isDataReady;
        public bool IsDataReady 
        {
            get => _isDataReady;
            set
            {
                _isDataReady = value;
                OnPropertyChanged(nameof(IsDataReady));
            }
        }

        double _imagePublicidadHeightRequest;
        public double ImagePublicidadHeightRequest
        {
            get => _imagePublicidadHeightRequest;
            set 
            {
                _imagePublicidadHeightRequest = value;
                OnPropertyChanged(nameof(ImagePublicidadHeightRequest));
            }
        }

        public string CurrenLink { get; set; }
        #endregion

        public PublicidadViewModel(IDataStore<Anuncio> dataStoreService)
        {
            _dataStoreService = dataStoreService;
        }

        public void SetAnuncios(IEnumerable<Anuncio> anuncios)
        {
            try
            {
                if (!anuncios.IsNullOrEmpty())
                {
                    if (Anuncios == null)
                        Anuncios = new ObservableCollection<Anuncio>(anuncios);
                    else
                    {
                        Anuncios.Clear();
                        Anuncios.AddRange(anuncios);
                    }

                    IsDataReady = true;
                    // The message carries the ad count as a string, with that string also as the
                    // sender; for example, 3 ads send "3" under mostraranuncios.
                    MessagingCenter.Send(_anuncios.Count.ToString(), "mostraranuncios");
                }
                else
                {
                    Anuncios?.Clear();
                    // A height request of zero collapses the ad image area when there are no ads.
                    ImagePublicidadHeightRequest = 0;
                }

                // Also raised when the same collection was refilled, so the view re-reads it.
                OnPropertyChanged(nameof(Anuncios));
            }
            catch { /* Nothing to do */ }
        }
    }
}
