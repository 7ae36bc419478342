/*
 * Payment reply: numeric code, English and Persian messages, trace and card numbers.
 */
namespace TalviDor.Models
{
    public class SendAmountResponse
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public string PersianMessage { get; set; }

        public string TrakingNum { get; set; }

        public string CardNumber { get; set; }
    }
}
