/*
 * Navigation contract keyed by view-model type: open one with a parameter, go back (optionally
 * modal), or jump to the root or main page.
 */
using System.Threading.Tasks;
using ObleNor.ViewModels;

namespace ObleNor.Services
{
    public interface INavigationService
    {
        object NavigationData { get; }
        Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : BaseViewModel;
        Task NavigateBackAsync(bool isModal = false);
        Task NavigateToRootAsync();
        Task NavigateToMain();
    }
}
