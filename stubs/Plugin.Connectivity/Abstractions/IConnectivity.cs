// Stand-in for Plugin.Connectivity.Abstractions.IConnectivity (Xam.Plugin.Connectivity package, which
// no feed serves): only whether the device has a connection.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
