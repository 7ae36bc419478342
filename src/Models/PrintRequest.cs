/*
 * Files to print in order, and a printer name; null or empty means default.
 */
using System.Collections.Generic;

namespace TalviDor.Models
{
    public class PrintRequest
    {
        public List<PrintFile> Files { get; set; } = new List<PrintFile>();

        public string Printer { get; set; }
    }
}
