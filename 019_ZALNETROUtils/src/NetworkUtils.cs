/*
 * Finds the MAC address of the network adapter the OS would use to reach an outside IPv4 address.
 * A Windows routing query on a UDP socket yields the local source address, and the adapter holding
 * that unicast address supplies the physical address bytes.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZALNETRO.Utils
{
    public static class NetworkUtils
    {
        public static byte[] GetMacAddress()
        {
            // Port 0 is enough because only the route to the address matters.
            var endPoint = new IPEndPoint(IPAddress.Parse("8.8.8.8"), 0);
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            var localEndPoint = QueryRoutingInterface(socket, endPoint);

            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                var addresses = adapter.GetIPProperties().UnicastAddresses;
                // Addresses are compared as raw bytes. The first matching adapter wins, and null
                // is returned when none matches.
                if (addresses.Any(addr => addr.Address.GetAddressBytes().SequenceEqual(localEndPoint.Address.GetAddressBytes())))
                {
                    return adapter.GetPhysicalAddress().GetAddressBytes();
                }
            }

            return null;
        }

        private static IPEndPoint QueryRoutingInterface(Socket socket, IPEndPoint remoteEndPoint) 
        {
            var saRemote = remoteEndPoint.Serialize();

            var remoteAddrBytes = new byte[saRemote.Size];
            for (var i = 0; i < saRemote.Size; i++)
            {
                remoteAddrBytes[i] = saRemote[i];
            }

            var outBytes = new byte[remoteAddrBytes.Length];
            socket.IOControl(IOControlCode.RoutingInterfaceQuery, remoteAddrBytes, outBytes);

            for (var i = 0; i < saRemote.Size; i++) {
                saRemote[i] = outBytes[i];
            }

            return remoteEndPoint.Create(saRemote) as IPEndPoint;
        }
    }
}
