/*
 * Has no state or commands, and its constructor does nothing.
 */
namespace ObleNor.ViewModels
{
    class SinConexionViewModel : BaseViewModel
    {
        public SinConexionViewModel()
        {
        }
    }
}
