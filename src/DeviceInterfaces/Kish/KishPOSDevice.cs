using TalviDor.Models;

namespace TalviDor.DeviceInterfaces.Kish
{
    /// <summary>
    /// Kish Pos Device implementation.
    /// </summary>
    internal class KishPOSDevice : TerminalPOSDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KishPOSDevice"/> class.
        /// </summary>
        /// <param name="device">Device to use.</param>
        public KishPOSDevice(Device device)
            : base(device)
        {
        }
    }
}
