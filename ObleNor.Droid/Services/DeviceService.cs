using ObleNor.Services;
using Xamarin.Forms;

namespace ObleNor.Droid.Services
{
    /// <summary>
    /// The screen size in Forms units (dp): the display's pixels over its density.
    /// </summary>
    public class DeviceService : IDeviceService
    {
        public Size GetDeviceSize()
        {
            var metrics = Android.App.Application.Context.Resources.DisplayMetrics;
            return new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
        }
    }
}
