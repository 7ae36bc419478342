/*
 * Handles POST api/pos/send. It builds a Device from the request's terminal address, brand and
 * connection type, then creates the IPCPOSDevice class for that brand. It sends the amounts and
 * options through that class and turns the returned DeviceResponse into a SendAmountResponse for
 * the caller.
 */
namespace TalviDor.Controllers
{
    using System;
    using TalviDor.DeviceInterfaces;
    using TalviDor.Models;
    using TalviDor.Utils;
    using NLog;
    using System.Web.Http;
    using DeviceInterfaces.Parsian;
    using DeviceInterfaces.Kish;
    using DeviceInterfaces.Behpardakht;

    public class POSController : ApiController
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [Route("api/pos/send")]
        [HttpPost]
        public SendAmountResponse Send([FromBody] SendAmountRequest data)
        {
            try
            {
                var device = new Device
                {
                    Address = data.Terminal,
                    Brand = data.Brand,
                    ConnectionType = data.ConnectionType
                };
                IPCPOSDevice posDevice = null;
                // Each of the three DeviceBrand values has its own case.
                switch (device.Brand)
                {
                    case DeviceBrand.Parsian:
                        posDevice = new ParsianPOSDevice(device);
                        break;
                    case DeviceBrand.Kish:
                        posDevice = new KishPOSDevice(device);
                        break;
                    case DeviceBrand.Behpardakht:
                        posDevice = new BehpardakhtPOSDevice(device);
                        break;
                }

                DeviceResponse resp = posDevice.SendAmount(data.Amounts, data.Options);
                // Code is the enum's number and Message is its member name, e.g. InventoryShortage
                // gives Code 3 and Message "InventoryShortage". PersianMessage comes from
                // GetDescription on the same value.
                return new SendAmountResponse
                {
                    Code = (int)resp.Code,
                    Message = resp.Code.ToString(),
                    PersianMessage = resp.Code.GetDescription(),
                    TrakingNum = resp.TrakingNum,
                    CardNumber = resp.CardNumber
                };
            }
            catch (Exception e)
            {
                // The exception is logged and then thrown again, so the request still fails.
                Logger.Error(e);
                throw e;
            }
        }
    }
}
