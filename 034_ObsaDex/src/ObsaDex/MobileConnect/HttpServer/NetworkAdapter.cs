using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Finds the address a phone on the same network reaches this computer on.
    /// </summary>
    public static class NetworkAdapter
    {
        /// <summary>
        /// The IPv4 address of the first working adapter, other than loopback, that has a gateway,
        /// or else of any working adapter; the loopback address when there is none.
        /// </summary>
        public static IPAddress GetInterNetworkAddress()
        {
            var adapters = NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up
                                  && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(adapter => adapter.GetIPProperties())
                .OrderByDescending(properties => properties.GatewayAddresses.Any(gateway => gateway.Address.AddressFamily == AddressFamily.InterNetwork));

            foreach (var properties in adapters)
            {
                var address = properties.UnicastAddresses.FirstOrDefault(unicast => unicast.Address.AddressFamily == AddressFamily.InterNetwork);
                if (address != null)
                {
                    return address.Address;
                }
            }

            return IPAddress.Loopback;
        }
    }
}
