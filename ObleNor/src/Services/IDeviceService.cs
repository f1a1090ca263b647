using Xamarin.Forms;

namespace ObleNor.Services
{
    /// <summary>
    /// The screen size of the device, in Forms units; given by the platform module.
    /// </summary>
    public interface IDeviceService
    {
        Size GetDeviceSize();
    }
}
