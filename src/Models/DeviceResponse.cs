/*
 * TerminalPOSDevice fills trace and card number only when Code is Successful.
 */
namespace TalviDor.Models
{
    public class DeviceResponse
    {
        public DeviceReturnCode Code { get; set; }

        public string TrakingNum { get; set; }

        public string CardNumber { get; set; }
    }
}
