using System;
using System.IO;
using Android.App;
using ObleNor.Droid;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleNor.Tests
{
    /// <summary>
    /// Starts the app as a user does, on the stand-in phone, with its data folder in a fresh
    /// temporary folder; the service stand-in must be running on loopback.
    /// </summary>
    internal static class Phone
    {
        static Phone()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "oblenor-tests-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// Launches the app and waits until Diseñadores has loaded.
        /// </summary>
        public static DisenadoresViewModel Start()
        {
            StandInDevice.Launch(typeof(SplashActivity));
            StandInDevice.WaitFor(() => StandInDevice.CurrentPage is DisenadoresPage page
                && page.BindingContext is DisenadoresViewModel viewModel && viewModel.DisenadoresMBFWM != null && !viewModel.IsBusy);
            return (DisenadoresViewModel)StandInDevice.CurrentPage.BindingContext;
        }

        public static T Page<T>() where T : Xamarin.Forms.Page
        {
            StandInDevice.WaitFor(() => StandInDevice.CurrentPage is T);
            return (T)StandInDevice.CurrentPage;
        }
    }
}
