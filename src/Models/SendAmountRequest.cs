/*
 * A payment request, giving the terminal, its brand and link, and the entries to pay; its shape
 * matches the JSON the POS tests post.
 */
using System.Collections.Generic;

namespace TalviDor.Models
{
    public class SendAmountRequest
    {
        public Address Terminal { get; set; }

        public DeviceBrand Brand { get; set; }

        public ConnectionType ConnectionType { get; set; }

        public List<SendAmountIBAN> Amounts { get; set; }

        public SendAmountOptions Options { get; set; }
    }
}
