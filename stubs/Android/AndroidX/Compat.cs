// Stands in for AndroidX.Core (Xamarin.AndroidX.Core): the stand-in phone grants every permission.
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
        {
            return false;
        }

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Always Granted here; Android reports whether the permission is actually held.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return Permission.Granted;
        }
    }
}
