// Stand-in for Behpardakht's PC-POS library (POS_PC_v3), which no registry serves. It holds only
// what the agent calls and speaks the plain terminal exchange: one request line `amount;paymentId`,
// one reply line `code;trace;pan`.
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;

namespace POS_PC_v3
{
    public class Result
    {
        public int ReturnCode;
        public string TraceNumber;
        public string PAN;
    }

    public class Transaction
    {
        public class Connection
        {
            public string CommunicationType;
            public int POSPC_TCPCOMMU_SocketRecTimeout;
            public int POS_PORTtcp;
            public string POS_IP;
            public string PC_PORT_Name;
            public int PC_PORT_BaudRate;
        }

        private readonly Connection connection;

        public Transaction(Connection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Sends the amount and payment id to the terminal. A reply of 00 gives 100 with the trace
        /// and card numbers; another reply code is returned as its number.
        /// </summary>
        public Result Debits_Goods_And_Service(string accountId, string count, string amount, string paymentId, string billId, string additionalData, bool confirm)
        {
            bool tcp = connection.CommunicationType == "tcp/ip";
            IDisposable link;
            Func<string, string> exchange;
            try
            {
                if (tcp)
                {
                    var client = new TcpClient(connection.POS_IP, connection.POS_PORTtcp) { ReceiveTimeout = connection.POSPC_TCPCOMMU_SocketRecTimeout };
                    link = client;
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                    exchange = line => { writer.WriteLine(line); return reader.ReadLine(); };
                }
                else
                {
                    var port = new SerialPort(connection.PC_PORT_Name, connection.PC_PORT_BaudRate) { ReadTimeout = connection.POSPC_TCPCOMMU_SocketRecTimeout };
                    port.Open();
                    link = port;
                    exchange = line => { port.WriteLine(line); return port.ReadLine(); };
                }
            }
            catch (Exception)
            {
                return new Result { ReturnCode = tcp ? 168 : 117 };
            }

            using (link)
            {
                string reply;
                try
                {
                    reply = exchange(amount + ";" + paymentId);
                }
                catch (Exception)
                {
                    reply = null;
                }

                if (reply == null)
                {
                    return new Result { ReturnCode = tcp ? 170 : 107 };
                }

                string[] parts = reply.Split(';');
                if (parts[0] != "00")
                {
                    return new Result { ReturnCode = int.Parse(parts[0]) };
                }

                return new Result { ReturnCode = 100, TraceNumber = parts[1], PAN = parts[2] };
            }
        }
    }
}
