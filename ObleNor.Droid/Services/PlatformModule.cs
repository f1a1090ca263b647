using Autofac;
using ObleNor.Services;

namespace ObleNor.Droid.Services
{
    /// <summary>
    /// Registers the Android implementations of the services that the shared app asks the platform for.
    /// </summary>
    public class PlatformModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DeviceService>().As<IDeviceService>().SingleInstance();
            builder.RegisterType<GlobalizationService>().As<IGlobalizationService>().SingleInstance();
            builder.RegisterType<AnalyticsService>().As<IAnalyticsService>().SingleInstance();
        }
    }
}
