/*
 * Checks that api/info answers with the program assembly's version and, when it reports a network
 * interface, an address that really belongs to this machine.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TalviDor.Tests
{
    public class InfoTests
    {
        [Fact]
        public async Task InfoGivesThePrimaryInterfaceAndTheVersion()
        {
            var response = await Agent.Client.GetAsync("api/info");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var info = JObject.Parse(await response.Content.ReadAsStringAsync());
            Assert.Equal(typeof(Program).Assembly.GetName().Version.ToString(), (string)info["Version"]);
            // With no qualifying interface the field is null, and only the version is checked.
            if (info["NetworkInterface"].Type != JTokenType.Null)
            {
                // This set holds every address, IPv6 included, of up non-loopback interfaces, so
                // the test checks membership, not which interface was picked.
                var addresses = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(i => i.GetIPProperties().UnicastAddresses)
                    .Select(a => a.Address.ToString());
                Assert.Contains((string)info["NetworkInterface"]["IPAddress"], addresses);
            }
        }
    }
}
