/*
 * One file to print: its bytes, and the name lp gets as job title.
 */
namespace TalviDor.Models
{
    public class PrintFile
    {
        public byte[] Content { get; set; }

        public string Name { get; set; }
    }
}
