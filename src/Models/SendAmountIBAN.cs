/*
 * One payment entry: the amount, the IBAN and the receipt number sent to the terminal.
 */
namespace TalviDor.Models
{
    public class SendAmountIBAN
    {
        public string IBAN { get; set; }

        public long Amount { get; set; }

        public string ReceiptPaymentNumber { get; set; }
    }
}
