/*
 * Shows one image full screen. Its source string comes as navigation data and is read once in the
 * constructor; CerrarFotoCommand navigates back.
 */
using ObleNor.Services;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObleNor.ViewModels
{
    class FotoCompletaViewModel : BaseViewModel
    {
        readonly INavigationService _navigationService;

        string _foto;
        public string Foto
        {
            get => _foto;
            set
            {
                _foto = value;
                OnPropertyChanged(nameof(Foto));
            }
        }

        ICommand _cerrarFotoCommand;
        public ICommand CerrarFotoCommand => _cerrarFotoCommand ??
            (_cerrarFotoCommand = new Command(() => 
            {
                _navigationService.NavigateBackAsync(true);
            }));

        public FotoCompletaViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            GetFoto();
        }

        void GetFoto()
        {
            // With no navigation data, Foto stays null; any value that is not a string makes the
            // cast throw.
            if (_navigationService.NavigationData != null)
                Foto = (string)_navigationService.NavigationData;
        }
    }
}
