/*
 * Sends a single card payment to a Behpardakht terminal through the POS_PC_v3 Transaction library
 * and maps the library's numeric result to a DeviceReturnCode. SendAmount sets up a
 * Transaction.Connection for TCP/IP or serial from the Device given to the constructor, then calls
 * Debits_Goods_And_Service with the first amount. On RET_OK it fills a DeviceResponse with
 * Successful, the trace number and the card number; otherwise a switch on the return code picks a
 * failure code. Any exception raised along the way is caught and reported as InvalidTransaction,
 * so callers always get a response object back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviDor.Models;
using POS_PC_v3;

namespace TalviDor.DeviceInterfaces.Behpardakht
{
    /// <summary>
    /// Behpardakht Pos Device implementation.
    /// </summary>
    internal class BehpardakhtPOSDevice : IPCPOSDevice
    {
        /// <summary>
        /// Holds the address, brand and connection type supplied by the caller. It is read on every
        /// SendAmount call and is never replaced.
        /// </summary>
        private readonly Device device;

        /// <summary>
        /// Initializes a new instance of the <see cref="BehpardakhtPOSDevice"/> class.
        /// </summary>
        /// <param name="device">Device to use.</param>
        public BehpardakhtPOSDevice(Device device)
        {
            // Nothing is checked here. A null device or missing address shows up in SendAmount as
            // an exception, which its catch reports as InvalidTransaction.
            this.device = device;
        }

        /// <inheritdoc/>
        public DeviceResponse SendAmount(
            List<SendAmountIBAN> amounts,
            SendAmountOptions options = null)
        {
            // Starts with no code set. Every path that returns this object assigns Code, either in
            // the success branch or in the switch, whose default covers all unlisted values.
            DeviceResponse deviceResponse = new DeviceResponse();
            try
            {
                // The connection is built fresh on each call from the stored device, so no
                // connection settings are carried over between SendAmount calls.
                var connection = new Transaction.Connection();
                // Only Network selects TCP/IP. Every other ConnectionType value, including Usb,
                // takes the serial branch.
                if (device.ConnectionType == ConnectionType.Network)
                {
                    connection.CommunicationType = "tcp/ip";
                    // Both branches set the same receive timeout value, so changing it means
                    // editing it in both places.
                    connection.POSPC_TCPCOMMU_SocketRecTimeout = 180000;
                    connection.POS_PORTtcp = 1024;
                    // The HostName of the device address serves as the terminal IP here and as the
                    // PC port name in the serial branch.
                    connection.POS_IP = device.Address.HostName;
                }
                else
                {
                    connection.POSPC_TCPCOMMU_SocketRecTimeout = 180000;
                    connection.CommunicationType = "serial";
                    connection.PC_PORT_Name = device.Address.HostName;
                    // Serial connections always use 9600 baud; no baud rate is taken from the
                    // request.
                    connection.PC_PORT_BaudRate = 9600;
                }

                // A new Transaction is created per call from the connection configured above.
                var pos = new Transaction(connection);
                // Only the first entry of amounts is read, and a null ReceiptPaymentNumber becomes
                // an empty string. A null or empty list makes First() throw, and the catch below
                // turns that into InvalidTransaction.
                var paymentId = amounts.First().ReceiptPaymentNumber ?? string.Empty;
                // The amount reaches the library as its ToString() text, so an Amount of 25000 is
                // sent as "25000". The payment id from the line above is passed alongside it, and
                // the method then works only with the Result that comes back.
                Result result = pos.Debits_Goods_And_Service(string.Empty, "1", amounts.First().Amount.ToString(), paymentId, string.Empty, string.Empty, true);

                // RET_OK (100) is the library's success code, and only this branch reports
                // Successful. Any other code is mapped below to a failure value.
                if (result.ReturnCode == (int)DeviceReturnCode.RET_OK)
                {
                    // TraceNumber and PAN reach the API caller as TrakingNum and CardNumber. The
                    // failure branch never assigns them.
                    deviceResponse.Code = DeviceReturnCode.Successful;
                    deviceResponse.TrakingNum = result.TraceNumber;
                    deviceResponse.CardNumber = result.PAN;
                }
                else
                {
                    // The switch matches the code's text form. Several terminal codes share one
                    // result: 9 and 58 map to InvalidDevice; 2, 13 and 79 to
                    // WrongLimitiedAmount; 38, 69 and 75 to CountOfEnterPass; 98 and 99 to Cancel.
                    switch (result.ReturnCode.ToString())
                    {
                        // Terminal codes below 100 map to members 1 to 15, whose numbers differ
                        // from the terminal code. For example, terminal 5 gives
                        // InvalidTransaction, value 1.
                        case "5":
                            deviceResponse.Code = DeviceReturnCode.InvalidTransaction;
                            break;
                        // Terminal code 3 becomes NotConnectedToCenter, enum value 2, so the Code
                        // the controller returns is 2, not 3.
                        case "3":
                            deviceResponse.Code = DeviceReturnCode.NotConnectedToCenter;
                            break;
                        // Terminal 51 gives InventoryShortage, value 3; the enum number, not 51,
                        // is what reaches the API caller.
                        case "51":
                            deviceResponse.Code = DeviceReturnCode.InventoryShortage;
                            break;
                        case "33":
                            deviceResponse.Code = DeviceReturnCode.ExpiredCard;
                            break;
                        case "55":
                            deviceResponse.Code = DeviceReturnCode.WrongPass;
                            break;
                        case "57":
                            deviceResponse.Code = DeviceReturnCode.InvalidCard;
                            break;
                        case "9":
                            deviceResponse.Code = DeviceReturnCode.InvalidDevice;
                            break;
                        case "58":
                            deviceResponse.Code = DeviceReturnCode.InvalidDevice;
                            break;
                        case "2":
                            deviceResponse.Code = DeviceReturnCode.WrongLimitiedAmount;
                            break;
                        case "13":
                            deviceResponse.Code = DeviceReturnCode.WrongLimitiedAmount;
                            break;
                        case "79":
                            deviceResponse.Code = DeviceReturnCode.WrongLimitiedAmount;
                            break;
                        case "38":
                            deviceResponse.Code = DeviceReturnCode.CountOfEnterPass;
                            break;
                        case "69":
                            deviceResponse.Code = DeviceReturnCode.CountOfEnterPass;
                            break;
                        case "75":
                            deviceResponse.Code = DeviceReturnCode.CountOfEnterPass;
                            break;
                        // Terminal codes 4, 6, 68 and 10 map to members 12 to 15, which only this
                        // switch produces.
                        case "4":
                            deviceResponse.Code = DeviceReturnCode.InvalidInfo;
                            break;
                        case "6":
                            deviceResponse.Code = DeviceReturnCode.ErrorOnGetInfo;
                            break;
                        case "68":
                            deviceResponse.Code = DeviceReturnCode.NoAnwerOnTime;
                            break;
                        case "10":
                            deviceResponse.Code = DeviceReturnCode.ErrorOnAnswer;
                            break;
                        case "98":
                            deviceResponse.Code = DeviceReturnCode.Cancel;
                            break;
                        case "99":
                            deviceResponse.Code = DeviceReturnCode.Cancel;
                            break;
                        case "100":
                            deviceResponse.Code = DeviceReturnCode.RET_OK;
                            break;
                        // From 101 on, each terminal code maps to the enum member with the same
                        // number. For example, 117 gives ERR_PC_PORT_OPEN_FAILED (117), so the
                        // Code returned to the caller equals the library code.
                        case "101":
                            deviceResponse.Code = DeviceReturnCode.SIZE_REC_INVALID_PC_ERR;
                            break;
                        case "102":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_DATA;
                            break;
                        case "103":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_REC_PROCESS_CODE;
                            break;
                        case "104":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_AMOUNT;
                            break;
                        case "105":
                            deviceResponse.Code = DeviceReturnCode.PAYERID_INPUT_INVALID_PC_ERR;
                            break;
                        case "106":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_TIMEOUT;
                            break;
                        case "107":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_PORT_TIMEOUT_FOR_REC;
                            break;
                        case "108":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_RESPONSE_RECEIVED_TOO_LATE;
                            break;
                        case "109":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_FAILED_TRANSACTION;
                            break;
                        case "110":
                            deviceResponse.Code = DeviceReturnCode.PRINTER_POS_ERR;
                            break;
                        case "111":
                            deviceResponse.Code = DeviceReturnCode.COMMUNICATION_POS_ERR;
                            break;
                        case "112":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_TO_SEND_TRANSACTION;
                            break;
                        case "113":
                            deviceResponse.Code = DeviceReturnCode.PORTNAME_INPUT_INVALID_PC_ERR;
                            break;
                        case "114":
                            deviceResponse.Code = DeviceReturnCode.ABORT_USER_POS_ERR;
                            break;
                        case "115":
                            deviceResponse.Code = DeviceReturnCode.BILLID_INPUT_INVALID_PC_ERR;
                            break;
                        case "116":
                            deviceResponse.Code = DeviceReturnCode.PAYID_INPUT_INVALID_PC_ERR;
                            break;
                        case "117":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_PORT_OPEN_FAILED;
                            break;
                        case "118":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_PORT_ACCESS_FAILED;
                            break;
                        case "119":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_PORT_STATE;
                            break;
                        case "120":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_PORT_PARAMETERS;
                            break;
                        case "121":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_PORT_NAME;
                            break;
                        case "122":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_NULL_STR_TO_WRITE_IN_PORT;
                            break;
                        case "123":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_PORT_TIMEOUT_FOR_SEND;
                            break;
                        case "124":
                            deviceResponse.Code = DeviceReturnCode.FAILED_SWIPE_CARD_POS_ERR;
                            break;
                        case "125":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_ACCOUNT_ID;
                            break;
                        case "126":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_ACCOUNT_ID;
                            break;
                        case "127":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_PAYERID;
                            break;
                        case "128":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_AMOUNT;
                            break;
                        case "129":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_REFERENCE_NUMBER;
                            break;
                        case "130":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_BILL_ID;
                            break;
                        case "131":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_PAYMENT_ID;
                            break;
                        case "132":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_ADDITIONAL_DATA;
                            break;
                        case "133":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_INVALID_INPUT_MULTI_PAYMENT_AMOUNT;
                            break;
                        case "134":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_UNCONFIRM_REC_DATA;
                            break;
                        // Codes 135 to 160 have no case and fall to the default. From 161 to 176
                        // the same-number mapping continues.
                        case "161":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_MULTI_PAYMENT_REQUEST_LIST;
                            break;
                        case "162":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_MULTI_PAYMENT_AMOUNT;
                            break;
                        case "163":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_REFERENCE_NUMBER;
                            break;
                        case "164":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_PC_CRCERROR_INVALID_DATA;
                            break;
                        case "165":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_POSPC_COMMUNICATION_TYPE;
                            break;
                        case "166":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_TCP_SOCKET_PORT;
                            break;
                        case "167":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_TCP_SOCKET_RECEIVED_TIMEOUT;
                            break;
                        case "168":
                            deviceResponse.Code = DeviceReturnCode.FAILED_SOCKET_TCP_PC_ERR;
                            break;
                        case "169":
                            deviceResponse.Code = DeviceReturnCode.FAILED_MSG_SEND_SOCKET_TCP_PC_ERR;
                            break;
                        case "170":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_TCP_SOCKET_RECEIVED_MSG_FAILED;
                            break;
                        case "171":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_MERCHANT_MESSAGE;
                            break;
                        case "172":
                            deviceResponse.Code = DeviceReturnCode.FAILED_MSG_TLV_PREPARE_PC_ERR;
                            break;
                        case "173":
                            deviceResponse.Code = DeviceReturnCode.REC_FOR_EXCEPTION_PORT_PC_ERR;
                            break;
                        case "174":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_NULL_STR_IN_READ_PORT;
                            break;
                        case "175":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_CALCULATE_CRC_ERROR;
                            break;
                        case "176":
                            deviceResponse.Code = DeviceReturnCode.ERR_PC_INVALID_INPUT_MERCHANT_FIELD;
                            break;
                        // 200 maps to ERR_POS_PC_OTHER (200), the highest member of
                        // DeviceReturnCode.
                        case "200":
                            deviceResponse.Code = DeviceReturnCode.ERR_POS_PC_OTHER;
                            break;
                        // Any code without a case, such as 1, 7, 50, 150 or 199, becomes
                        // InvalidTransaction. That is the same value used for terminal code 5 and
                        // for caught exceptions, so the caller sees one code for all of these.
                        default:
                            deviceResponse.Code = DeviceReturnCode.InvalidTransaction;
                            break;
                    }
                }

                // Returned for both success and failure; the caller must read Code instead of
                // expecting an exception.
                return deviceResponse;
            }
            catch (Exception)
            {
                // Any exception lands here: from First() on an empty list, from a null device or
                // address, or from the library itself. It is not logged here and is replaced by a
                // response carrying only InvalidTransaction.
                return new DeviceResponse
                {
                    Code = DeviceReturnCode.InvalidTransaction,
                };
            }
        }
    }
}
