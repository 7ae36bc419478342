using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace TalviDor.Tests
{
    /// <summary>
    /// One agent for all tests, opened through the program's own start on a free loopback port.
    /// </summary>
    internal static class Agent
    {
        public static readonly HttpClient Client = Start();

        private static HttpClient Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string baseAddress = "http://localhost:" + port + "/";
            Program.Start(baseAddress);
            return new HttpClient { BaseAddress = new Uri(baseAddress) };
        }
    }
}
