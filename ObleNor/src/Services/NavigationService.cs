/*
 * Navigates by view-model type: the view model's full type name is turned into a page type name,
 * the page is created by reflection and pushed onto the detail navigation of the master-detail
 * main page. The parameter is kept in a field the destination reads through NavigationData. With
 * no connection, navigation pops to root and switches the menu to the no-connection entry instead.
 */
using System;
using System.Threading.Tasks;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xamarin.Forms;
using ObleNor.Renderers.Transition;
using ObleNor.Models;
using Plugin.Connectivity;

[assembly: Xamarin.Forms.Dependency(typeof(ObleNor.Services.NavigationService))]
namespace ObleNor.Services
{
    internal class NavigationService : INavigationService
    {
        private object _navigationData;

        /// <summary>
        /// Cast with as, so it is null if the main page is any other type.
        /// </summary>
        private MainPage RootPage => Application.Current.MainPage as MainPage;

        public Page NavigationPage
        {
            get
            {
                // Hard cast: throws InvalidCastException if the main page is not a
                // MasterDetailPage.
                return ((MasterDetailPage)Application.Current.MainPage).Detail;
            }
        }

        public object NavigationData => _navigationData;

        /// <summary>
        /// Null when the detail page is not a TransitionNavigationPage, and setting TransitionType
        /// on it then throws.
        /// </summary>
        public TransitionNavigationPage TransitionNavigationPage => NavigationPage as TransitionNavigationPage;

        private TransitionType transitionType = TransitionType.Fade;

        public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : BaseViewModel
        {
            if (!(CrossConnectivity.Current.IsConnected))
            {
                // The pop is not awaited; the menu switch starts right after it.
                NavigationPage.Navigation.PopToRootAsync();

                return RootPage.NavigateFromMenu(MenuItemType.SinConexion);
            }
            else
            {
                // Stored before the push so the new page can read it through NavigationData; the
                // next navigation overwrites it.
                _navigationData = parameter;
                TransitionNavigationPage.TransitionType = TransitionType.Fade;
                // Only FotoCompletaViewModel, matched by its short type name, is shown modally;
                // every other view model is pushed on the stack.
                if(typeof(TViewModel).Name == "FotoCompletaViewModel")
                    return NavigationPage.Navigation.PushModalAsync(GetPageFromViewModel(typeof(TViewModel)));
                return NavigationPage.Navigation.PushAsync(GetPageFromViewModel(typeof(TViewModel)));
            }

        }

        public Task NavigateBackAsync(bool isModal = false)
        {
            TransitionNavigationPage.TransitionType = TransitionType.Fade;

            // isModal must match how the page was shown: pass true for a FotoCompletaViewModel
            // page pushed modally.
            if (!isModal)
                return NavigationPage.Navigation.PopAsync();
            else
                return NavigationPage.Navigation.PopModalAsync();


        }

        public Task NavigateToRootAsync()
        {
            return NavigationPage.Navigation.PopToRootAsync();
        }

        private Page GetPageFromViewModel(Type viewModelType)
        {
            // ObleNor.ViewModels.FotoCompletaViewModel maps to ObleNor.Views.FotoCompletaPage.
            // The page needs a parameterless constructor. Every "ViewModel" in the full name is
            // replaced.
            return (Page)Activator.CreateInstance(Type.GetType(viewModelType.FullName.Replace(".ViewModels.", ".Views.").Replace("ViewModel", "Page")));
        }

        /// <summary>
        /// Clears the stack back to root without awaiting the pop, then selects the designers menu
        /// entry.
        /// </summary>
        public Task NavigateToMain()
        {
            NavigationPage.Navigation.PopToRootAsync();
            return RootPage.NavigateFromMenu(MenuItemType.Disenadores);
        }
    }
}
