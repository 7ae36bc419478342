/*
 * Tests api/Print end to end: the bytes CUPS delivers to the listener must equal the posted files.
 * The constructor registers the queue with lpadmin and Dispose removes it, so the two bracket
 * every test. Post builds the multipart form with an optional printer name, and Receive gathers
 * the delivered bytes until the expected count has come.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace TalviDor.Tests
{
    /// <summary>
    /// Each test adds a CUPS queue whose device is a socket to the test's own listener, and removes
    /// it afterwards. Needs cupsd running.
    /// </summary>
    public class PrintTests : IDisposable
    {
        private static readonly byte[] Text = Encoding.ASCII.GetBytes("first file\n");

        /// <summary>
        /// Port 0 lets the system pick a free port, so each instance gets its own port and, through
        /// it, its own queue name.
        /// </summary>
        private readonly TcpListener printer = new TcpListener(IPAddress.Loopback, 0);

        private readonly string queue;

        public PrintTests()
        {
            printer.Start();
            int port = ((IPEndPoint)printer.LocalEndpoint).Port;
            queue = "talvidor-test-" + port;
            // -E enables the queue so that it accepts jobs, and -v sets its device to a raw socket
            // on the listener.
            Lpadmin("-p " + queue + " -E -v socket://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            Lpadmin("-x " + queue);
            printer.Stop();
        }

        [Fact]
        public async Task PrintsEveryFileOnTheNamedPrinter()
        {
            // Larger than the self-host's default limit of 64 KB.
            var image = new byte[100000];
            // Seed 1 gives the same bytes on every run.
            new Random(1).NextBytes(image);

            var response = await Post(queue, Text, image);

            // On success the endpoint answers the JSON literal true.
            Assert.Equal("true", await response.Content.ReadAsStringAsync());
            // Both files arrive back to back in posted order, so their concatenation is the
            // expected stream.
            Assert.Equal(Text.Concat(image), await Receive(Text.Length + image.Length));
        }

        [Fact]
        public async Task WithoutPrinterTheDefaultPrinterTakesIt()
        {
            // lp takes its default destination from LPDEST.
            Environment.SetEnvironmentVariable("LPDEST", queue);
            try
            {
                var response = await Post(null, Text);

                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Equal(Text, await Receive(Text.Length));
            }
            finally
            {
                // The agent runs in this process, so the lp it starts inherits LPDEST, which is
                // why it is cleared in finally.
                Environment.SetEnvironmentVariable("LPDEST", null);
            }
        }

        [Fact]
        public async Task UnknownPrinterGivesAnError()
        {
            var response = await Post("talvidor-no-such-printer", Text);

            // lp exits nonzero for a missing destination, PrinterDevice throws, and the test
            // expects 500.
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        }

        private static Task<HttpResponseMessage> Post(string printerName, params byte[][] files)
        {
            var form = new MultipartFormDataContent();
            if (printerName != null)
            {
                // Without a name the printer field is left out entirely, not sent empty.
                form.Add(new StringContent(printerName), "printer");
            }

            for (int i = 0; i < files.Length; i++)
            {
                // Every file goes under the same field name, file, each with its own file name.
                form.Add(new ByteArrayContent(files[i]), "file", "file" + i + ".bin");
            }

            return Agent.Client.PostAsync("api/Print", form);
        }

        /// <summary>
        /// Reads what the queue delivers, one connection a job, until count bytes have come.
        /// </summary>
        private async Task<byte[]> Receive(int count)
        {
            var received = new List<byte>();
            var reading = Task.Run(async () =>
            {
                // Accepts repeat until enough bytes have come, since one job's connection need not
                // carry everything.
                while (received.Count < count)
                {
                    using (var client = await printer.AcceptTcpClientAsync())
                    {
                        var buffer = new byte[65536];
                        int read;
                        // A job's bytes end when the queue closes its connection.
                        while ((read = await client.GetStream().ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            received.AddRange(buffer.Take(read));
                        }
                    }
                }
            });
            // The test fails if the reading task has not finished within 60 seconds.
            Assert.Same(reading, await Task.WhenAny(reading, Task.Delay(60000)));
            return received.ToArray();
        }

        private static void Lpadmin(string arguments)
        {
            using (var lpadmin = Process.Start(new ProcessStartInfo("lpadmin", arguments) { UseShellExecute = false }))
            {
                lpadmin.WaitForExit();
                // A nonzero exit fails the test, even when it happens in the constructor or
                // Dispose.
                Assert.Equal(0, lpadmin.ExitCode);
            }
        }
    }
}
