/*
 * Builds the app's side menu: a fixed list of localized entries whose selection is passed to the
 * root page's navigation as an integer id, plus a bound command that hides the drawer and opens an
 * external link chosen by a one-letter parameter. The page binds to itself so its XAML can reach
 * OpenURLCommand. Navigation needs Application.Current.MainPage to be a MainPage, or RootPage is
 * null.
 */
using ObleNor.Models;
using ObleNor.Resources;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {

        List<MenuOptionItem> menuItems;

        MainPage RootPage => Application.Current.MainPage as MainPage;

        public MenuPage()
        {
            InitializeComponent();

            BindingContext = this;

            // The list order is the display order, and each Id's numeric enum value is what
            // NavigateFromMenu receives.
            menuItems = new List<MenuOptionItem>
            {
                new MenuOptionItem{ Id = MenuItemType.Disenadores, Title = AppResources.DISENADORES },
                new MenuOptionItem{ Id = MenuItemType.Calendario, Title = AppResources.CALENDARIO },
                new MenuOptionItem{ Id = MenuItemType.LiveStream, Title = AppResources.LIVESTREAM },
                new MenuOptionItem{ Id = MenuItemType.StreetStyle, Title = AppResources.STREETSTYLE },
                new MenuOptionItem{ Id = MenuItemType.Noticias, Title = AppResources.NOTICIAS },
                new MenuOptionItem{ Id = MenuItemType.Favoritos, Title = AppResources.FAVORITOS },
                new MenuOptionItem{ Id = MenuItemType.EdicionesAnteriores, Title = AppResources.EDICIONESANTERIORES },
                new MenuOptionItem{ Id = MenuItemType.Configuracion, Title = AppResources.CONFIGURACION },

            };

            ListViewMenu.ItemsSource = menuItems;
            // The first entry is selected before the handler is attached, so this initial
            // selection triggers no navigation.
            ListViewMenu.SelectedItem = menuItems[0];
            ListViewMenu.ItemSelected += async (sender, e) =>
            {
                // Clearing the selection raises ItemSelected with null, which must not navigate.
                if (e.SelectedItem == null)
                    return;

                await RootPage.NavigateFromMenu((int)((MenuOptionItem)e.SelectedItem).Id);
            };



        }

        ICommand _openURLCommand;
        public ICommand OpenURLCommand
        {
            get
            {
                // The command is built once and cached, so every read of the property returns the
                // same instance.
                return _openURLCommand ??
                        (_openURLCommand = new Command((param) =>
                        {
                            ((MasterDetailPage)Application.Current.MainPage).IsPresented = false;

                            // The parameter must be non-null; "F", "T", "I" and "Y" each open one
                            // profile link, and any other value only closes the drawer.
                            switch (param.ToString())
                            {
                                case "F":
                                    Device.OpenUri(new Uri("https://www.facebook.com/mellavo"));
                                    break;
                                case "T":
                                    Device.OpenUri(new Uri("https://twitter.com/MellaVo"));
                                    break;
                                case "I":
                                    Device.OpenUri(new Uri("https://www.instagram.com/mellavo/"));
                                    break;
                                case "Y":
                                    Device.OpenUri(new Uri("https://www.youtube.com/channel/UCexamplechannel000000000"));
                                    break;
                                default:
                                    break;
                            }
                        }));
            }
        }
    }
}
