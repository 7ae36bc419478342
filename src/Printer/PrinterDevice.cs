using System;
using System.Diagnostics;
using TalviDor.Models;

namespace TalviDor.Printer
{
    /// <summary>
    /// Prints through the machine's print spooler (CUPS) with its lp command.
    /// </summary>
    public class PrinterDevice
    {
        /// <summary>
        /// Sends each file, in order, as one job. Without a printer name the default printer
        /// takes the jobs. Throws with lp's message when lp fails.
        /// </summary>
        public void Print(PrintRequest request)
        {
            foreach (var file in request.Files)
            {
                string arguments = "-t " + Quote(file.Name);
                if (!string.IsNullOrEmpty(request.Printer))
                {
                    arguments = "-d " + Quote(request.Printer) + " " + arguments;
                }

                var startInfo = new ProcessStartInfo("lp", arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardError = true
                };
                using (var lp = Process.Start(startInfo))
                {
                    lp.StandardInput.BaseStream.Write(file.Content, 0, file.Content.Length);
                    lp.StandardInput.Close();
                    string error = lp.StandardError.ReadToEnd();
                    lp.WaitForExit();
                    if (lp.ExitCode != 0)
                    {
                        throw new InvalidOperationException(error.Trim());
                    }
                }
            }
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }
    }
}
