using System;
using System.Net;
using System.Net.Sockets;

namespace ZALNETRO.Utils
{
    public static class NetworkTimeServerUtil
    {
        private const string NtpServer = "time.windows.com";

        /// <summary>
        /// Local time from an SNTP server; throws when the server can't be reached in 3 s.
        /// </summary>
        public static DateTime GetNetworkTime()
        {
            var data = new byte[48];
            data[0] = 0x1B; // version 3, client mode
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.ReceiveTimeout = 3000;
                socket.Connect(new IPEndPoint(Array.Find(Dns.GetHostAddresses(NtpServer), a => a.AddressFamily == AddressFamily.InterNetwork), 123));
                socket.Send(data);
                socket.Receive(data);
            }
            // Transmit timestamp: big-endian seconds and fraction since 1900-01-01 UTC.
            ulong seconds = (ulong)data[40] << 24 | (ulong)data[41] << 16 | (ulong)data[42] << 8 | data[43];
            ulong fraction = (ulong)data[44] << 24 | (ulong)data[45] << 16 | (ulong)data[46] << 8 | data[47];
            var milliseconds = seconds * 1000 + fraction * 1000 / 0x100000000UL;
            return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds).ToLocalTime();
        }
    }
}
