/*
 * One terminal: where it is, its brand and how it connects.
 */
namespace TalviDor.Models
{
    public class Device
    {
        public Address Address { get; set; }

        public DeviceBrand Brand { get; set; }

        public ConnectionType ConnectionType { get; set; }
    }
}
