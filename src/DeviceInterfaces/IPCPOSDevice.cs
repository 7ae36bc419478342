using System.Collections.Generic;
using TalviDor.Models;

namespace TalviDor.DeviceInterfaces
{
    /// <summary>
    /// Contains interface methods to communicate with POS device.
    /// </summary>
    public interface IPCPOSDevice
    {
        /// <summary>
        /// Transfer an account to another account.
        /// </summary>
        /// <param name="amounts">
        /// Pairs of IBAN and Amounts to transfer
        /// (i.e. [{IBAN: "111", Amount: 2000},{IBAN: "222", Amount: 7000}]).
        /// </param>
        /// <param name="options">
        /// Send amount options.
        /// </param>
        /// <returns>A DeviceResponse instance.</returns>
        DeviceResponse SendAmount(
            List<SendAmountIBAN> amounts,
            SendAmountOptions options = null);
    }
}
