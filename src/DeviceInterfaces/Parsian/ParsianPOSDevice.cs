using TalviDor.Models;

namespace TalviDor.DeviceInterfaces.Parsian
{
    /// <summary>
    /// Parsian Pos Device implementation.
    /// </summary>
    internal class ParsianPOSDevice : TerminalPOSDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsianPOSDevice"/> class.
        /// </summary>
        /// <param name="device">Device to use.</param>
        public ParsianPOSDevice(Device device)
            : base(device)
        {
        }
    }
}
