using System;
using System.Configuration;
using System.Threading;
using System.Web.Http;
using System.Web.Http.SelfHost;
using NLog;

namespace TalviDor
{
    public class Program
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static void Main()
        {
            string baseAddress = ConfigurationManager.AppSettings["BaseAddress"];
            Start(baseAddress);
            Logger.Info("Listening on {0}", baseAddress);
            // Serves until the process is stopped; standard input is not read.
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Builds and opens the self-host with the attribute routes on the given base address.
        /// </summary>
        public static HttpSelfHostServer Start(string baseAddress)
        {
            // The default limit of 64 KB is too small for files to print.
            var config = new HttpSelfHostConfiguration(baseAddress) { MaxReceivedMessageSize = int.MaxValue };
            config.MapHttpAttributeRoutes();
            var server = new HttpSelfHostServer(config);
            try
            {
                server.OpenAsync().Wait();
            }
            catch (AggregateException e) when (e.InnerException is NullReferenceException)
            {
                // Mono's channel listener may hand back a null result for its first accept while
                // that accept goes on; the open task then faults, but the server serves.
            }

            return server;
        }
    }
}
