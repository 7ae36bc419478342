/*
 * Host name that terminal devices use as TCP host or serial port name.
 */
namespace TalviDor.Models
{
    public class Address
    {
        public string HostName { get; set; }
    }
}
