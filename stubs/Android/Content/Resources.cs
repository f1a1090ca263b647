// Stands in for Android.Content.Res.Resources (Mono.Android): the display of the stand-in phone.
using Android.Util;

namespace Android.Content.Res
{
    public class Resources
    {
        public static Resources System { get; } = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
    }
}
