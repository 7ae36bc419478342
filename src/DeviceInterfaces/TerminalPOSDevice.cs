using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using TalviDor.Models;

namespace TalviDor.DeviceInterfaces
{
    /// <summary>
    /// The card terminal exchange that Parsian and Kish devices share: one request line with
    /// every entry as amount,IBAN,ReceiptPaymentNumber joined by ';', one reply line
    /// code;trace;pan.
    /// </summary>
    internal abstract class TerminalPOSDevice : IPCPOSDevice
    {
        private const int ReceiveTimeout = 180000;

        private readonly Device device;

        protected TerminalPOSDevice(Device device)
        {
            this.device = device;
        }

        /// <inheritdoc/>
        public DeviceResponse SendAmount(
            List<SendAmountIBAN> amounts,
            SendAmountOptions options = null)
        {
            try
            {
                // An empty list makes Aggregate throw, which ends in the catch below.
                string request = amounts
                    .Select(a => a.Amount + "," + a.IBAN + "," + a.ReceiptPaymentNumber)
                    .Aggregate((a, b) => a + ";" + b);
                string[] reply = this.Exchange(request).Split(';');
                var deviceResponse = new DeviceResponse { Code = ToReturnCode(reply[0]) };
                if (deviceResponse.Code == DeviceReturnCode.Successful)
                {
                    deviceResponse.TrakingNum = reply[1];
                    deviceResponse.CardNumber = reply[2];
                }

                return deviceResponse;
            }
            catch (Exception)
            {
                return new DeviceResponse { Code = DeviceReturnCode.InvalidTransaction };
            }
        }

        /// <summary>
        /// Writes the request line to the terminal, over TCP port 1024 for Network and otherwise
        /// over the serial port named by HostName at 9600 baud, and reads its reply line.
        /// </summary>
        private string Exchange(string request)
        {
            if (device.ConnectionType == ConnectionType.Network)
            {
                using (var client = new TcpClient(device.Address.HostName, 1024) { ReceiveTimeout = ReceiveTimeout })
                {
                    new StreamWriter(client.GetStream()) { AutoFlush = true }.WriteLine(request);
                    return new StreamReader(client.GetStream()).ReadLine();
                }
            }

            using (var port = new SerialPort(device.Address.HostName, 9600) { ReadTimeout = ReceiveTimeout })
            {
                port.Open();
                port.WriteLine(request);
                return port.ReadLine();
            }
        }

        /// <summary>
        /// Maps the bank's response code as the Behpardakht device maps the same codes.
        /// </summary>
        private static DeviceReturnCode ToReturnCode(string code)
        {
            switch (code)
            {
                case "00":
                    return DeviceReturnCode.Successful;
                case "03":
                    return DeviceReturnCode.NotConnectedToCenter;
                case "51":
                    return DeviceReturnCode.InventoryShortage;
                case "33":
                    return DeviceReturnCode.ExpiredCard;
                case "55":
                    return DeviceReturnCode.WrongPass;
                case "57":
                    return DeviceReturnCode.InvalidCard;
                case "09":
                case "58":
                    return DeviceReturnCode.InvalidDevice;
                case "02":
                case "13":
                case "79":
                    return DeviceReturnCode.WrongLimitiedAmount;
                case "38":
                case "69":
                case "75":
                    return DeviceReturnCode.CountOfEnterPass;
                case "04":
                    return DeviceReturnCode.InvalidInfo;
                case "06":
                    return DeviceReturnCode.ErrorOnGetInfo;
                case "68":
                    return DeviceReturnCode.NoAnwerOnTime;
                case "10":
                    return DeviceReturnCode.ErrorOnAnswer;
                case "98":
                case "99":
                    return DeviceReturnCode.Cancel;
                default:
                    return DeviceReturnCode.InvalidTransaction;
            }
        }
    }
}
