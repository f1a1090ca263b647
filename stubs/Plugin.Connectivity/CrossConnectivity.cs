// Stand-in for Plugin.Connectivity.CrossConnectivity (Xam.Plugin.Connectivity package, which no feed
// serves). Current answers from this machine's network interfaces. Only tests set Current, to a fake
// that is offline; setting it to null brings the machine's answer back.
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static readonly IConnectivity machine = new MachineConnectivity();
        static IConnectivity current = machine;

        public static IConnectivity Current
        {
            get { return current; }
            set { current = value ?? machine; }
        }

        // Connected when the system says a network is available or some interface is up. Loopback
        // counts, since the app's service stand-in listens there; Linux reports its state as Unknown.
        sealed class MachineConnectivity : IConnectivity
        {
            public bool IsConnected
            {
                get
                {
                    try
                    {
                        return NetworkInterface.GetIsNetworkAvailable()
                            || NetworkInterface.GetAllNetworkInterfaces().Any(i =>
                                i.OperationalStatus == OperationalStatus.Up
                                || (i.NetworkInterfaceType == NetworkInterfaceType.Loopback && i.OperationalStatus != OperationalStatus.Down));
                    }
                    catch (NetworkInformationException)
                    {
                        return true;
                    }
                }
            }
        }
    }
}
