/*
 * Shows one news item, taken from the navigation data when the view model is built;
 * NoticiasViewModel passes the tapped Noticia this way.
 */
using ObleNor.Models;
using ObleNor.Services;

namespace ObleNor.ViewModels
{
    class NoticiaDetalleViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;

        Noticia _noticia;
        public Noticia Noticia
        {
            get => _noticia;
            set
            {
                _noticia = value;
                OnPropertyChanged(nameof(Noticia));
            }
        }

        public NoticiaDetalleViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            GetNoticia();
        }

        void GetNoticia()
        {
            // Null navigation data leaves Noticia null; any other type makes the cast throw.
            if (_navigationService.NavigationData != null)
                Noticia = (Noticia)_navigationService.NavigationData;
        }
    }
}
