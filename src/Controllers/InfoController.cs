/*
 * Answers GET api/info with the machine's primary network interface, as NetworkUtil reports it,
 * and the version of the assembly that holds this controller.
 */
#nullable enable

using System;
using System.Reflection;
using System.Web.Http;
using TalviDor.Utils;
using NLog;
using NetworkInterface = TalviDor.Utils.NetworkInterface;

namespace TalviDor.Controllers
{
	public class InfoController : ApiController
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Gets the primary network interface and the agent version.
		/// </summary>
		[Route("api/info")]
		[HttpGet]
		public InfoResult Info()
		{
			// The interface may be null, and it is passed into the result unchanged.
			NetworkInterface? networkInterface = NetworkUtil.GetPrimaryNetworkInterface();
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = new AssemblyName(executingAssembly.FullName);
			string? version = assemblyName.Version.ToString();
			return new InfoResult(networkInterface, version);
		}
	}

	public class InfoResult
	{
		public NetworkInterface? NetworkInterface { get; }

		public string Version { get; }

		public InfoResult(NetworkInterface? networkInterface, string version)
		{
			this.NetworkInterface = networkInterface;
			this.Version = version;
		}
	}
}
