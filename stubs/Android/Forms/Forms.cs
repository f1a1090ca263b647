// Stands in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Init installs the headless
// Forms platform of the stand-in phone.
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo(activity.Resources.DisplayMetrics);
            // The idiom is always Phone here, while Xamarin.Forms on Android picks Tablet or Phone
            // from the device's smallest screen width.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            Directory.CreateDirectory(StandInDevice.DataFolder);
            IsInitialized = true;
        }
    }
}
