/*
 * Accepts a multipart POST on api/Print and builds a PrintRequest from it. Every part with a file
 * name becomes a PrintFile, and a part named printer supplies the printer name. The request is
 * handed to a new PrinterDevice, and the method returns true once Print returns.
 */
using System;
using System.Web.Http;
using TalviDor.Models;
using TalviDor.Printer;
using NLog;
using System.Threading.Tasks;
using System.Net.Http;

namespace TalviDor.Controllers
{
    public class PrintController : ApiController
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [Route("api/Print")]
        [HttpPost]
        public async Task<bool> Print()
        {
            try
            {
                PrintRequest printInputModel = new PrintRequest();
                var form = await Request.Content.ReadAsMultipartAsync();

                foreach (var item in form.Contents)
                {
                    if (!string.IsNullOrEmpty(item.Headers?.ContentDisposition?.FileName))
                    {
                        var file = await item.ReadAsByteArrayAsync();

                        // Surrounding double quotes are trimmed from the file name, so "\"a.pdf\""
                        // is stored as a.pdf.
                        printInputModel.Files.Add(new PrintFile { Content = file, Name = item.Headers.ContentDisposition.FileName.Trim('\"') });
                    }
                    else
                    {
                        // Field names are compared lowercased and without quotes, so Printer and
                        // "printer" both match. Other non-file fields are ignored, and if several
                        // printer parts arrive the last one wins.
                        if (item.Headers.ContentDisposition.Name.ToLower().Trim('\"') == "printer")
                        {
                            printInputModel.Printer = await item.ReadAsStringAsync();
                        }
                    }
                }

                PrinterDevice printer = new PrinterDevice();
                printer.Print(printInputModel);
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and then thrown again to the caller.
                Logger.Error(ex);
                throw ex;
            }
        }
    }
}
