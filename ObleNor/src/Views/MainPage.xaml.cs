/*
 * Switches the detail area of a master-detail shell between app sections chosen from a menu. The
 * int overload builds each section's page once, caches it by id and reuses it. The MenuItemType
 * overload builds a new page on every call. When the device is offline, it swaps most sections for
 * the no-connection page. On iOS it sets the detail page and then closes the menu. On Android it
 * closes the menu first and sets the new detail page about 300 ms later on the main thread.
 */
using ObleNor.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// One TransitionNavigationPage per menu id, built once and reused, so each section keeps its
        /// navigation stack across switches.
        /// </summary>
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();
        public MainPage()
        {
            // XAML loading may already assign Detail, so the default page below is only a fallback
            // for when it does not.
            InitializeComponent();
            // On landscape the menu stays visible beside the detail; in portrait it behaves as a
            // flyout toggled by IsPresented.
            this.MasterBehavior = MasterBehavior.SplitOnLandscape;

            if (Detail == null)
            {
                // The default section is wrapped in the same navigation page type used everywhere
                // else, so transitions look alike from the first screen on.
                Detail = new Renderers.Transition.TransitionNavigationPage(new DisenadoresPage());
            }

        }

        /// <summary>
        /// Returns the cached page for the id, building it on first use. Switching back to a
        /// section shows the same instance with its stack intact.
        /// </summary>
        public async Task NavigateFromMenu(int id)
        {

            if (!MenuPages.ContainsKey(id))
            {
                // Only these eight ids are built here; SinConexion has no case. An id that matches
                // no case adds nothing, and the indexer below then throws KeyNotFoundException.
                switch (id)
                {
                    case (int)MenuItemType.Disenadores:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new DisenadoresPage()));
                        break;
                    case (int)MenuItemType.Calendario:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new CalendarioPage()));
                        break;
                    case (int)MenuItemType.LiveStream:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new LiveStreamPage()));
                        break;
                    case (int)MenuItemType.StreetStyle:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new StreetStylePage()));
                        break;
                    case (int)MenuItemType.Noticias:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new NoticiasPage()));
                        break;
                    case (int)MenuItemType.Favoritos:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new FavoritosPage()));
                        break;
                    case (int)MenuItemType.EdicionesAnteriores:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new EdicionesAnterioresPage()));
                        break;
                    case (int)MenuItemType.Configuracion:
                        MenuPages.Add(id, new Renderers.Transition.TransitionNavigationPage(new ConfiguracionPage()));
                        break;
                }
            }

            var newPage = MenuPages[id];

            // Selecting the section already on screen skips the reassignment and leaves the menu
            // as it is.
            if (newPage != null && Detail != newPage)
            {
                Detail = newPage;

                // On Android the menu is closed only after a short pause following the Detail
                // swap.
                if (Device.RuntimePlatform == Device.Android)
                    await Task.Delay(100);

                IsPresented = false;
            }
        }

        /// <summary>
        /// Unlike the int overload, nothing is cached here. Every call builds a fresh page and a
        /// fresh navigation stack.
        /// </summary>
        public async Task NavigateFromMenu(MenuItemType menuItemType)
        {

            // Offline redirect. For example, choosing Noticias with no connection becomes
            // SinConexion and shows SinConexionPage. Favoritos and Configuracion are not in the
            // list and still open normally offline.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                if (menuItemType == MenuItemType.Calendario ||
                    menuItemType == MenuItemType.Disenadores ||
                    menuItemType == MenuItemType.EdicionesAnteriores ||
                    menuItemType == MenuItemType.LiveStream ||
                    menuItemType == MenuItemType.Noticias ||
                    menuItemType == MenuItemType.StreetStyle)
                {
                    menuItemType = MenuItemType.SinConexion;
                }
            }

            Page page = null;

            // Only iOS and Android are handled. On any other platform the method does nothing.
            if (Device.RuntimePlatform == Device.iOS)
            {

                switch (menuItemType)
                {
                    case MenuItemType.Disenadores:
                        page = new DisenadoresPage();
                        break;
                    case MenuItemType.Calendario:
                        page = new CalendarioPage();
                        break;
                    case MenuItemType.LiveStream:
                        page = new LiveStreamPage();
                        break;
                    case MenuItemType.StreetStyle:
                        page = new StreetStylePage();
                        break;
                    case MenuItemType.Noticias:
                        page = new NoticiasPage();
                        break;
                    case MenuItemType.Favoritos:
                        page = new FavoritosPage();
                        break;
                    case MenuItemType.EdicionesAnteriores:
                        page = new EdicionesAnterioresPage();
                        break;
                    case MenuItemType.Configuracion:
                        page = new ConfiguracionPage();
                        break;
                    case MenuItemType.SinConexion:
                        page = new SinConexionPage();
                        break;

                }

                if (page != null)
                {
                    Detail = new Renderers.Transition.TransitionNavigationPage(page);
                }

                if (Device.RuntimePlatform == Device.Android)
                    await Task.Delay(100);

                // Any exception thrown while closing the menu is swallowed, so the page change
                // above still stands.
                try
                {
                    IsPresented = false;
                }
                catch
                {
                }

            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                // On Android the menu is closed before the new page is built.
                try
                {
                    IsPresented = false;
                }
                catch
                {

                }

                // The wait runs on a worker thread so the UI thread stays free during the delay.
                // The awaited task finishes once the UI work is queued, so callers may resume
                // before Detail has changed.
                await Task.Run(() =>
                {
                    Task.Delay(300).Wait();

                    // Pages and Detail must be created and set on the main thread, hence the
                    // marshal back from the worker.
                    Device.BeginInvokeOnMainThread(() =>
                    {


                        // This is the same mapping as the iOS branch. A type with no case leaves
                        // page null and the current Detail unchanged.
                        switch (menuItemType)
                        {
                            case MenuItemType.Disenadores:
                                page = new DisenadoresPage();
                                break;
                            case MenuItemType.Calendario:
                                page = new CalendarioPage();
                                break;
                            case MenuItemType.LiveStream:
                                page = new LiveStreamPage();
                                break;
                            case MenuItemType.StreetStyle:
                                page = new StreetStylePage();
                                break;
                            case MenuItemType.Noticias:
                                page = new NoticiasPage();
                                break;
                            case MenuItemType.Favoritos:
                                page = new FavoritosPage();
                                break;
                            case MenuItemType.EdicionesAnteriores:
                                page = new EdicionesAnterioresPage();
                                break;
                            case MenuItemType.Configuracion:
                                page = new ConfiguracionPage();
                                break;
                            case MenuItemType.SinConexion:
                                page = new SinConexionPage();
                                break;

                        }

                        if (page != null)
                        {
                            Detail = new Renderers.Transition.TransitionNavigationPage(page);
                        }

                    });
                });
            }
        }
    }
}
