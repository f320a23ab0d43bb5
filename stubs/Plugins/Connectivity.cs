// Stand-in for the Xam.Plugin.Connectivity plug-in, which no registry here serves: the phone's
// network state. Connected while this machine has a network interface up, unless the phone
// stand-in has switched airplane mode on.
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        public bool AirplaneMode { get; set; }

        public bool IsConnected => !AirplaneMode
            && NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up);
    }
}
