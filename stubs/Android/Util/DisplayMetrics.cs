// Stands in for Android.Util.DisplayMetrics (Mono.Android): a phone 1080 px wide at density 2.7,
// that is 400 by 800 dp.
namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 2160;

        public float Density { get; set; } = 2.7f;
    }
}
