// The stand-in phone itself (no Android counterpart): its main loop, its console screen, and what
// tests read from it. A test does what a user at the console does:
//   StandInDevice.Launch(typeof(SplashActivity));
//   StandInDevice.WaitForText("Diseñadores");
//   StandInDevice.Tap("Favoritos");   or   StandInDevice.Tap(3);   or   StandInDevice.Enter("back");
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Analytics;

namespace Android.App
{
    public static class StandInDevice
    {
        private static readonly MainLoop Loop = new MainLoop();
        private static readonly List<Uri> Opened = new List<Uri>();
        private static readonly List<Exception> Failures = new List<Exception>();
        private static readonly TaskCompletionSource<bool> Quitting = new TaskCompletionSource<bool>();

        /// <summary>
        /// The app's data folder (LocalApplicationData/ObleNor, created with its parent as on a
        /// phone): Application.Properties live here.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                var root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                var folder = Path.Combine(root.Length > 0 ? root : Path.GetTempPath(), "ObleNor");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The addresses that the app opened (Device.OpenUri), oldest first.
        /// </summary>
        public static IReadOnlyList<Uri> OpenedUris
        {
            get
            {
                lock (Opened)
                {
                    return Opened.ToArray();
                }
            }
        }

        /// <summary>
        /// The names of the events logged to Firebase Analytics, oldest first.
        /// </summary>
        public static IReadOnlyList<string> AnalyticsEvents => FirebaseAnalytics.LoggedEvents;

        /// <summary>
        /// Exceptions that escaped main-loop work (on a phone they would crash the app).
        /// </summary>
        public static IReadOnlyList<Exception> Errors
        {
            get
            {
                lock (Failures)
                {
                    return Failures.ToArray();
                }
            }
        }

        /// <summary>
        /// The page the screen shows now (top modal page, else the menu or the detail's page).
        /// </summary>
        public static Xamarin.Forms.Page CurrentPage => Invoke(() => Screen.CurrentPage);

        /// <summary>
        /// What the screen shows now, as printed on the console.
        /// </summary>
        public static string ScreenText => Invoke(() => Screen.Render().Text);

        /// <summary>
        /// What can be tapped on the screen now: item n of the screen is element n - 1.
        /// </summary>
        public static IReadOnlyList<string> Tappables => Invoke(() => Screen.Render().Labels);

        /// <summary>
        /// Starts an activity on the main loop and returns once its OnCreate has run.
        /// </summary>
        public static void Launch(Type activityType)
        {
            Invoke(() => Start(activityType));
        }

        public static void Invoke(Action action)
        {
            Loop.Invoke(action);
        }

        public static T Invoke<T>(Func<T> func)
        {
            var result = default(T);
            Loop.Invoke(() => result = func());
            return result;
        }

        /// <summary>
        /// Waits until the condition, checked on the main loop, holds; throws TimeoutException
        /// (with the screen and the errors seen) after the timeout (default 20 s).
        /// </summary>
        public static void WaitFor(Func<bool> condition, TimeSpan? timeout = null)
        {
            var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(20));
            while (!Invoke(condition))
            {
                if (DateTime.UtcNow > end)
                {
                    var errors = string.Join(Environment.NewLine, Errors.Select(e => e.ToString()));
                    throw new TimeoutException("The condition did not hold in time. Screen:" + Environment.NewLine
                        + ScreenText + Environment.NewLine + "Errors:" + Environment.NewLine + errors);
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits until the screen shows the text, and returns the screen.
        /// </summary>
        public static string WaitForText(string text, TimeSpan? timeout = null)
        {
            WaitFor(() => Screen.Render().Text.Contains(text), timeout);
            return ScreenText;
        }

        /// <summary>
        /// Taps item n (from 1) of the screen as last rendered (printed or read by a test).
        /// </summary>
        public static void Tap(int number)
        {
            if (!Invoke(() => Screen.Tap(number)))
            {
                throw new ArgumentException("There is no item " + number + " on the screen." + Environment.NewLine + ScreenText);
            }
        }

        /// <summary>
        /// Taps the first item of the screen now whose text contains the given text.
        /// </summary>
        public static void Tap(string text)
        {
            Invoke(() =>
            {
                var labels = Screen.Render().Labels;
                var index = labels.ToList().FindIndex(label => label.Contains(text));
                if (index < 0)
                {
                    throw new ArgumentException("Nothing to tap shows \"" + text + "\"." + Environment.NewLine + Screen.Render().Text);
                }
                Screen.Tap(index + 1);
            });
        }

        /// <summary>
        /// Does what a line typed at the console does: a number (tap), menu, back, pull or quit.
        /// </summary>
        public static void Enter(string line)
        {
            var command = (line ?? string.Empty).Trim().ToLowerInvariant();
            if (command == "quit")
            {
                Post(Screen.Quit);
                Post(() => Quitting.TrySetResult(true));
            }
            else if (command == "menu")
            {
                Invoke(Screen.ToggleMenu);
            }
            else if (command == "back")
            {
                Invoke(Screen.Back);
            }
            else if (command == "pull")
            {
                if (!Invoke(Screen.Pull))
                {
                    Console.WriteLine("There is no list to pull on this screen.");
                }
            }
            else if (int.TryParse(command, out var number))
            {
                if (!Invoke(() => Screen.Tap(number)))
                {
                    Console.WriteLine("There is no item " + number + " on the screen.");
                }
            }
            else if (command.Length > 0)
            {
                Console.WriteLine("Type a number to tap it, or menu, back, pull or quit.");
            }
            Screen.RequestPrint();
        }

        /// <summary>
        /// Blocks until the user types quit.
        /// </summary>
        public static void WaitForQuit()
        {
            Quitting.Task.Wait();
        }

        internal static void Post(Action action)
        {
            Loop.Post(action);
        }

        internal static void Schedule(TimeSpan delay, Action action)
        {
            Loop.Schedule(delay, action);
        }

        internal static void Start(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.PerformCreate(null);
        }

        internal static void Open(Uri uri)
        {
            lock (Opened)
            {
                Opened.Add(uri);
            }
            Console.WriteLine("Opening " + uri);
        }

        internal static void ReportError(Exception ex)
        {
            lock (Failures)
            {
                Failures.Add(ex);
            }
            Console.Error.WriteLine("Unhandled exception on the main loop: " + ex);
        }

        /// <summary>
        /// Reads commands from standard input; when it is closed, the app just keeps running.
        /// </summary>
        internal static void ReadConsole()
        {
            while (true)
            {
                string line;
                try
                {
                    line = Console.In.ReadLine();
                }
                catch (IOException)
                {
                    return;
                }
                if (line == null)
                {
                    return;
                }
                try
                {
                    Enter(line);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex);
                }
            }
        }
    }
}
