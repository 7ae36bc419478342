/*
 * Picks the machine's primary network interface from what the operating system reports, giving its
 * name, first IPv4 address and MAC address.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TalviDor.Utils
{
    public static class NetworkUtil
    {
        /// <summary>
        /// Gets the first interface that is up, is not loopback and has an IPv4 gateway, or null
        /// when there is none.
        /// </summary>
        public static NetworkInterface GetPrimaryNetworkInterface()
        {
            // Interfaces are tried in the order the system lists them, and the first that passes
            // every check wins.
            foreach (var candidate in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (candidate.OperationalStatus != OperationalStatus.Up || candidate.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                var properties = candidate.GetIPProperties();
                // Only the first IPv4 unicast address is kept; an IPv6-only interface gives null
                // here and is passed over.
                var address = properties.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                // An up interface with an IPv4 address but no IPv4 gateway is skipped as well.
                if (address != null && properties.GatewayAddresses.Any(g => g.Address.AddressFamily == AddressFamily.InterNetwork))
                {
                    // The MAC address comes as hex digits without separators.
                    return new NetworkInterface
                    {
                        Name = candidate.Name,
                        IPAddress = address.Address.ToString(),
                        MacAddress = candidate.GetPhysicalAddress().ToString()
                    };
                }
            }

            return null;
        }
    }
}
