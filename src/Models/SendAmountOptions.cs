/*
 * Carries no settings; SendAmount accepts it and TerminalPOSDevice does not read it.
 */
namespace TalviDor.Models
{
    public class SendAmountOptions
    {
    }
}
