using Android.App;
using ObleNor.Droid;

namespace Example
{
    /// <summary>
    /// Android's part: starts the launcher activity on the stand-in phone, whose console screen
    /// then shows the app and takes commands until quit.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            StandInDevice.Launch(typeof(SplashActivity));
            StandInDevice.WaitForQuit();
        }
    }
}
