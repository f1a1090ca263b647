// Stands in for the phone's display and Xamarin.Forms' Android renderers: shows the loaded app on
// the console, sends pages Appearing/Disappearing as they come and go, and carries out taps, the
// menu button and the back button.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Xamarin.Forms;

namespace Android.App
{
    internal static class Screen
    {
        private static readonly TimeSpan RedrawInterval = TimeSpan.FromMilliseconds(300);
        private static readonly ConditionalWeakTable<Page, object> Hooked = new ConditionalWeakTable<Page, object>();
        private static Xamarin.Forms.Application _app;
        private static List<Page> _shown = new List<Page>();
        private static Rendering _last;
        private static string _printed;
        private static int _trackPending;
        private static volatile bool _printRequested;
        private static bool _started;
        private static bool _quit;

        public static Page CurrentPage => Current(out _);

        /// <summary>
        /// Shows the application (LoadApplication); runs on the main loop.
        /// </summary>
        public static void Load(Xamarin.Forms.Application app)
        {
            if (_app != null)
            {
                _app.ModalPushed -= OnNavigated;
                _app.ModalPopped -= OnNavigated;
                _app.PropertyChanged -= OnPropertyChanged;
                foreach (var page in _shown)
                {
                    page.SendDisappearing();
                }
                _shown = new List<Page>();
            }
            _app = app;
            _quit = false;
            app.ModalPushed += OnNavigated;
            app.ModalPopped += OnNavigated;
            app.PropertyChanged += OnPropertyChanged;
            StandInDevice.Post(app.SendStart);
            RequestTrack();
            RequestPrint();
            if (!_started)
            {
                _started = true;
                StandInDevice.Schedule(RedrawInterval, Redraw);
                new Thread(StandInDevice.ReadConsole) { IsBackground = true, Name = "console" }.Start();
            }
        }

        public static Rendering Render()
        {
            _last = ScreenRenderer.Render(Current(out var tabs), tabs);
            return _last;
        }

        public static void RequestPrint()
        {
            _printRequested = true;
        }

        /// <summary>
        /// Taps item n of the screen as last rendered; false if there is no such item.
        /// </summary>
        public static bool Tap(int number)
        {
            var rendering = _last ?? Render();
            if (number < 1 || number > rendering.Taps.Count)
            {
                return false;
            }
            rendering.Taps[number - 1]();
            return true;
        }

        /// <summary>
        /// Pulls down the list shown whose pull to refresh is enabled, as the phone's list does when
        /// pulled; false if the screen shows no such list.
        /// </summary>
        public static bool Pull()
        {
            var list = Render().Pullable;
            if (list == null)
            {
                return false;
            }
            ((IListViewController)list).SendRefreshing();
            return true;
        }

        public static void ToggleMenu()
        {
            if (_app?.MainPage is FlyoutPage flyout && _app.NavigationProxy.ModalStack.Count == 0)
            {
                flyout.IsPresented = !flyout.IsPresented;
            }
            else
            {
                Console.WriteLine("There is no menu on this screen.");
            }
        }

        /// <summary>
        /// The back button: the top modal page, else the open menu closes, else the main page (which
        /// lets the detail's page handle it, or pops the detail's navigation).
        /// </summary>
        public static void Back()
        {
            if (_app == null)
            {
                return;
            }
            var modals = _app.NavigationProxy.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                {
                    _app.NavigationProxy.PopModalAsync().ContinueWith(Observe);
                }
            }
            else if (_app.MainPage is FlyoutPage flyout && flyout.IsPresented && !flyout.ShouldShowSplitMode)
            {
                // What the Android renderer does: back closes the open menu drawer.
                flyout.IsPresented = false;
            }
            else if (_app.MainPage?.SendBackButtonPressed() != true)
            {
                Console.WriteLine("Nothing to go back to: on a phone, back would now leave the app.");
            }
        }

        /// <summary>
        /// Only Sleep is sent here, once, when quitting; on Android the app also gets Sleep and
        /// Resume each time it leaves and returns to the foreground.
        /// </summary>
        public static void Quit()
        {
            _quit = true;
            _app?.SendSleep();
        }

        private static Page Current(out MultiPage<Page> tabs)
        {
            tabs = null;
            if (_app == null)
            {
                return null;
            }
            var modals = _app.NavigationProxy.ModalStack;
            var page = modals.Count > 0 ? modals[modals.Count - 1] : _app.MainPage;
            while (true)
            {
                if (page is FlyoutPage flyout)
                {
                    // With the menu open, only the flyout is drawn here; on a phone the drawer
                    // slides over the detail, which stays partly in view.
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                }
                else if (page is NavigationPage navigation)
                {
                    page = navigation.CurrentPage;
                }
                else if (page is MultiPage<Page> multi)
                {
                    tabs = multi;
                    page = multi.CurrentPage;
                }
                else
                {
                    return page;
                }
            }
        }

        /// <summary>
        /// Unlike the Android renderers, which update native views as properties change, this polls
        /// the page every RedrawInterval and reprints the whole screen only when its text differs
        /// or a print was requested.
        /// </summary>
        private static void Redraw()
        {
            try
            {
                if (_app != null && !_quit)
                {
                    var rendering = Render();
                    if (_printRequested || rendering.Text != _printed)
                    {
                        _printRequested = false;
                        _printed = rendering.Text;
                        Console.Out.Write(Environment.NewLine + rendering.Text + "(type a number to tap it, or menu, back, pull or quit)" + Environment.NewLine);
                    }
                }
            }
            catch (Exception)
            {
                // The pages changed under the renderer (from another thread): draw next time.
            }
            finally
            {
                StandInDevice.Schedule(RedrawInterval, Redraw);
            }
        }

        private static void OnNavigated(object sender, EventArgs e)
        {
            RequestTrack();
        }

        private static void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MainPage" || e.PropertyName == "Detail" || e.PropertyName == "Flyout")
            {
                RequestTrack();
            }
        }

        private static void RequestTrack()
        {
            if (Interlocked.Exchange(ref _trackPending, 1) == 0)
            {
                StandInDevice.Post(Track);
            }
        }

        /// <summary>
        /// Sends Disappearing to the pages that went and Appearing to those that came.
        /// </summary>
        private static void Track()
        {
            // Only leaf pages are sent Appearing and Disappearing here, while in Xamarin.Forms the
            // navigation and tabbed pages holding them get them too.
            _trackPending = 0;
            if (_app == null)
            {
                return;
            }
            var shown = new List<Page>();
            var modals = _app.NavigationProxy.ModalStack;
            Collect(modals.Count > 0 ? modals[modals.Count - 1] : _app.MainPage, shown);
            var before = _shown;
            _shown = shown;
            foreach (var page in before)
            {
                if (!shown.Contains(page))
                {
                    page.SendDisappearing();
                }
            }
            foreach (var page in shown)
            {
                if (!before.Contains(page))
                {
                    page.SendAppearing();
                }
            }
        }

        private static void Collect(Page page, List<Page> shown)
        {
            if (page is FlyoutPage flyout)
            {
                Hook(flyout, () => flyout.PropertyChanged += OnPropertyChanged);
                Collect(flyout.Flyout, shown);
                Collect(flyout.Detail, shown);
            }
            else if (page is NavigationPage navigation)
            {
                Hook(navigation, () =>
                {
                    navigation.Pushed += OnNavigated;
                    navigation.Popped += OnNavigated;
                    navigation.PoppedToRoot += OnNavigated;
                });
                Collect(navigation.CurrentPage, shown);
            }
            else if (page is MultiPage<Page> multi)
            {
                Hook(multi, () => multi.CurrentPageChanged += OnNavigated);
                Collect(multi.CurrentPage, shown);
            }
            else if (page != null)
            {
                shown.Add(page);
            }
        }

        private static void Hook(Page page, Action hook)
        {
            if (!Hooked.TryGetValue(page, out _))
            {
                Hooked.Add(page, string.Empty);
                hook();
            }
        }

        private static void Observe(System.Threading.Tasks.Task task)
        {
            if (task.Exception != null)
            {
                StandInDevice.ReportError(task.Exception.GetBaseException());
            }
        }
    }
}
