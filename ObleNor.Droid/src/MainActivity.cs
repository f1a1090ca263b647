/*
 * Starts the Xamarin.Forms app on Android. OnCreate sets the tab and toolbar layouts, gets the
 * analytics instance, runs the base activity setup, initializes image caching, Forms and the
 * carousel renderer, then loads App with the platform module and tints the status bar. Authorize
 * requests permission to write to external storage.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Autofac;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Firebase.Analytics;
using FFImageLoading.Forms.Droid;

namespace ObleNor.Droid
{
    [Activity(Label = "WELRILIOMadrid", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
        const int APPPERMISSIONSREQUESTCODE = 100;
        private FirebaseAnalytics _firebaseAnalytics;

        protected override void OnCreate(Bundle savedInstanceState)
		{
            // These layouts must be set before base.OnCreate, which uses them to build the tab bar
            // and toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
			ToolbarResource = Resource.Layout.Toolbar;
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(this);

            base.OnCreate(savedInstanceState);

            // The renderers are initialized before LoadApplication so that pages built by App can
            // use them.
            CachedImageRenderer.Init(false);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);

			CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();

            LoadApplication(new App(new ObleNor.Droid.Services.PlatformModule()));

            // SetStatusBarColor needs API 21. The light-status-bar flag below needs API 23 and
            // darkens the status bar icons against the light color.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.Rgb(186, 227, 232));
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {

                Window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
            }
        }

        private void Authorize()
        {
            // Asks only when the permission is not granted and no rationale should be shown. The
            // result comes back under request code 100.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted && !ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.WriteExternalStorage))
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.WriteExternalStorage }, APPPERMISSIONSREQUESTCODE);
            }
        }

    }
}
