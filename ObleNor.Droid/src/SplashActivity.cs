using Android.App;
using Android.OS;

namespace ObleNor.Droid
{
    /// <summary>
    /// The launcher: MainActivity is not one (MainLauncher = false), so this starts it and leaves.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/MainTheme")]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
