/*
 * Name, IPv4 address and MAC address of one network interface.
 */
namespace TalviDor.Utils
{
    public class NetworkInterface
    {
        public string Name { get; set; }

        public string IPAddress { get; set; }

        public string MacAddress { get; set; }
    }
}
