/*
 * Posts payments to api/pos/send while a local listener answers as the terminal, then checks both
 * the request line the listener got and the JSON the agent returned. Pay opens the listener,
 * starts Answer on it and posts the body; Answer reads one line and writes the canned reply.
 * Together the tests cover approval, refusal codes, an unreachable terminal and an empty entry
 * list across the Behpardakht, Parsian and Kish brands.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TalviDor.Tests
{
    /// <summary>
    /// The test plays the card terminal on 127.0.0.1:1024, as the devices expect it.
    /// </summary>
    public class POSTests
    {
        /// <summary>
        /// Two entries let a test tell whether a brand sends all of them or only the first; the
        /// second leaves out ReceiptPaymentNumber.
        /// </summary>
        private static readonly object[] TwoEntries =
        {
            new { IBAN = "IR1", Amount = 25000, ReceiptPaymentNumber = "77" },
            new { IBAN = "IR2", Amount = 5000 }
        };

        [Fact]
        public async Task BehpardakhtApprovedGivesTheTerminalsAnswer()
        {
            var (response, request) = await Pay("Behpardakht", "00;123456;603799******1234", TwoEntries);

            // Behpardakht sends only the first entry, as amount;number.
            Assert.Equal("25000;77", request);
            // The API reports success as 11, not as the terminal's 00.
            Assert.Equal(11, (int)response["Code"]);
            Assert.Equal("Successful", (string)response["Message"]);
            Assert.Equal("عملیات با موفقیت انجام شد", (string)response["PersianMessage"]);
            Assert.Equal("123456", (string)response["TrakingNum"]);
            Assert.Equal("603799******1234", (string)response["CardNumber"]);
        }

        [Theory]
        [InlineData("03", 2, "NotConnectedToCenter")]
        [InlineData("09", 7, "InvalidDevice")]
        [InlineData("02", 8, "WrongLimitiedAmount")]
        [InlineData("04", 12, "InvalidInfo")]
        [InlineData("06", 13, "ErrorOnGetInfo")]
        public async Task BehpardakhtRefusedWithOneDigitCode(string code, int expected, string message)
        {
            // Every code here starts with 0; the expected API codes show each maps by meaning,
            // e.g. 09 gives 7, InvalidDevice, not 9.
            var (response, _) = await Pay("Behpardakht", code + ";;", TwoEntries);

            Assert.Equal(expected, (int)response["Code"]);
            Assert.Equal(message, (string)response["Message"]);
            // A refused reply carries no trace number, so the field stays null.
            Assert.Null((string)response["TrakingNum"]);
        }

        [Fact]
        public async Task NoTerminalListeningGivesSocketFailure()
        {
            // A null reply leaves the listener unstarted, so the connect fails; 168 is what
            // Transaction returns when its TCP connection cannot be made.
            var (response, _) = await Pay("Behpardakht", null, TwoEntries);

            Assert.Equal(168, (int)response["Code"]);
        }

        [Theory]
        [InlineData("Parsian")]
        [InlineData("Kish")]
        public async Task ApprovedSendsEveryEntry(string brand)
        {
            var (response, request) = await Pay(brand, "00;42;603799******1234", TwoEntries);

            // Parsian and Kish join every entry as amount,IBAN,number with ';', and the second
            // entry's missing number leaves a trailing comma.
            Assert.Equal("25000,IR1,77;5000,IR2,", request);
            // These brands also report success as 11.
            Assert.Equal(11, (int)response["Code"]);
            Assert.Equal("42", (string)response["TrakingNum"]);
            Assert.Equal("603799******1234", (string)response["CardNumber"]);
        }

        [Fact]
        public async Task KishRefusedGivesTheMappedCode()
        {
            var (response, _) = await Pay("Kish", "51;;", TwoEntries);

            // TerminalPOSDevice maps 51 to InventoryShortage, which the API reports as 3.
            Assert.Equal(3, (int)response["Code"]);
            Assert.Equal("موجودی کافی نمی باشد", (string)response["PersianMessage"]);
            // The card number is set only on success, so it stays null here.
            Assert.Null((string)response["CardNumber"]);
        }

        [Fact]
        public async Task EmptyAmountsGivesInvalidTransaction()
        {
            // With no entries the request cannot be built, so the device fails before connecting,
            // and 1 comes back.
            var (response, request) = await Pay("Parsian", "00;1;603799******1234", new object[0]);

            // No line ever arrives: stopping the listener ends Answer's pending accept and it
            // gives null.
            Assert.Null(request);
            Assert.Equal(1, (int)response["Code"]);
        }

        /// <summary>
        /// Posts a payment while the terminal answers with the given reply line, or while no
        /// terminal listens when reply is null. Returns the agent's answer and the request line
        /// that the terminal got, null when none came.
        /// </summary>
        private static async Task<(JObject Response, string Request)> Pay(string brand, string reply, object[] amounts)
        {
            var terminal = new TcpListener(IPAddress.Loopback, 1024);
            // ReuseAddress lets each test bind port 1024 again right after the previous test's
            // listener let it go.
            terminal.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            // With no terminal the answer is already null, so awaiting it later needs no listener.
            Task<string> answered = Task.FromResult<string>(null);
            if (reply != null)
            {
                // The listener starts before the post so the agent's connect finds it.
                terminal.Start();
                answered = Answer(terminal, reply);
            }

            // Network makes the device connect over TCP to HostName.
            string body = JsonConvert.SerializeObject(new { Terminal = new { HostName = "127.0.0.1" }, Brand = brand, ConnectionType = "Network", Amounts = amounts });
            var response = await Agent.Client.PostAsync("api/pos/send", new StringContent(body, Encoding.UTF8, "application/json"));
            // Stopping here also ends any accept that never got a client.
            terminal.Stop();
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The answer is awaited only after the post, since the agent waits for the terminal's
            // reply before answering.
            return (JObject.Parse(await response.Content.ReadAsStringAsync()), await answered);
        }

        private static async Task<string> Answer(TcpListener terminal, string reply)
        {
            TcpClient client;
            try
            {
                // A stopped listener makes this throw SocketException or ObjectDisposedException,
                // and either one means no client came.
                client = await terminal.AcceptTcpClientAsync();
            }
            catch (System.Exception e) when (e is SocketException || e is System.ObjectDisposedException)
            {
                return null;
            }

            using (client)
            {
                // It reads the request first and then writes the reply, matching a device that
                // writes its line before it reads.
                string request = await new StreamReader(client.GetStream()).ReadLineAsync();
                await new StreamWriter(client.GetStream()) { AutoFlush = true }.WriteLineAsync(reply);
                return request;
            }
        }
    }
}
