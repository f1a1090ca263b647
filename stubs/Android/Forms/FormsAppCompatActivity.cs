// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity (Xamarin.Forms on
// MonoAndroid): LoadApplication shows the app on the stand-in's console screen.
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            Screen.Load(application);
        }
    }
}
