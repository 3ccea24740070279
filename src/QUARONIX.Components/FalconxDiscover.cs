/*
 * Locates networked boards by UDP broadcast discovery. Find walks every Ethernet adapter that
 * supports IPv4 and calls FindAtAddress once for each IPv4 unicast address, appending all results,
 * so a board reachable from two local addresses is listed twice. FindAtAddress binds a
 * broadcast-enabled UDP socket to that address on the discovery port and sends the discovery text
 * once. It then reads replies until a receive fails, usually by timing out. Each reply is ASCII
 * text of key=value lines, parsed into an Xn together with the sender's address.
 */
namespace QUARONIX.Components
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using System.Text;

    public static class FalconxDiscover
    {
        /// <summary>
        /// Milliseconds when passed as Find's timeout, which becomes the per-receive socket
        /// timeout.
        /// </summary>
        public const int DEFAULT_UDP_TIMEOUT = 100;

        /// <summary>
        /// Used both as the local bind port and as the destination port, so replies and the
        /// socket's own broadcast arrive on it.
        /// </summary>
        private const int DISCOVER_PORT = 8755;
        private const int DISCOVER_READBUF_DEFAULT_SIZE = 4096;

        /// <summary>
        /// One discovered board: the reply's sender address and the fields parsed from its text.
        /// </summary>
        public struct Xn
        {
            public IPAddress IpAddress;
            public int NumberChannels;
            public string SerialNumber;
            public string ProductName;
            public const int InetTimeout = 1000; //milliseconds
            public const int InetPort = 8756;

            public Xn(IPAddress ipaddress, int numberchannels, string serial, string productName)
            {
                IpAddress = ipaddress;
                NumberChannels = numberchannels;
                SerialNumber = serial;
                ProductName = productName;
            }
        }

        /// <summary>
        /// Returns an empty list when no adapter is Ethernet with IPv4; other adapter types, such
        /// as wireless, are never searched.
        /// </summary>
        public static List<Xn> Find(int timeout)
        {
            var boardinfos = new List<Xn>();

            var adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in adapters)
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet && adapter.Supports(NetworkInterfaceComponent.IPv4))
                {
                    var properties = adapter.GetIPProperties();

                    foreach (UnicastIPAddressInformation ua in properties.UnicastAddresses)
                    {
                        if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            var boards = FindAtAddress(ua.Address, timeout);
                            boardinfos.AddRange(boards);
                        }
                    }
                }
            }

            return boardinfos;
        }

        /// <summary>
        /// Returns an empty list when the address cannot be bound, for example when another socket
        /// already holds the discovery port on it.
        /// </summary>
        private static List<Xn> FindAtAddress(IPAddress address, int timeout)
        {
            var boardinfos = new List<Xn>();

            var t = new PerformanceTimer();

            using (Socket soc = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Without the broadcast option, sending to the limited broadcast address fails.
                soc.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                // The timeout applies to each ReceiveFrom, not to the whole search, so every reply
                // restarts the wait. With 100 ms and replies at 50, 100 and 150 ms, collection
                // ends about 250 ms after the send. Zero means wait without limit.
                soc.ReceiveTimeout = timeout;

                try
                {
                    soc.Bind(new IPEndPoint(address, DISCOVER_PORT));
                }
                catch (SocketException)
                {
                    return boardinfos;
                }

                // The trailing space is part of the discovery text and is sent as is. The address is
                // the broadcast address unless the .config names another (FalconxDiscoveryAddress).
                var discoveryAddress = System.Configuration.ConfigurationManager.AppSettings["FalconxDiscoveryAddress"];
                // IPAddress.Parse throws on a malformed configured address, and that exception is
                // not caught here, so it leaves Find.
                soc.SendTo(Encoding.ASCII.GetBytes("SiToro discovery v1 "), new IPEndPoint(discoveryAddress == null ? IPAddress.Broadcast : IPAddress.Parse(discoveryAddress), DISCOVER_PORT));

                IPAddress receivedip = null;

                var readbuf = new byte[DISCOVER_READBUF_DEFAULT_SIZE];
                EndPoint ep = new IPEndPoint(IPAddress.Any, 0);

                // Only a SocketException leaves this loop, whatever its error code, and replies
                // gathered before it are kept.
                while (true)
                {
                    try
                    {
                        int bytesreceived = soc.ReceiveFrom(readbuf, ref ep);
                        receivedip = ((IPEndPoint)ep).Address;

                        if (bytesreceived == 0)
                        {
                            continue;
                        }

                        if (receivedip.Equals(address))//If asynchronous packets with the string "SiToro discovery v1" are received on the same port that were sent out, do not include them in the boards count
                        {
                            continue;
                        }

                        var recvbuf = Encoding.ASCII.GetString(readbuf, 0, bytesreceived);

                        // Multiline lets each key sit on any line. '.' stops at a newline, so
                        // serial and product values run to the end of their line and keep a
                        // trailing carriage return if lines end in CRLF. For
                        // "numChannels=8\nserialNumber=A12" the board gets 8 channels and serial
                        // A12.
                        Match numch = Regex.Match(recvbuf, "numChannels=([0-9]+)", RegexOptions.Multiline);
                        Match serial = Regex.Match(recvbuf, "serialNumber=(.+)", RegexOptions.Multiline);
                        Match prodname = Regex.Match(recvbuf, "productName=(.+)", RegexOptions.Multiline);

                        // Replies lacking either key are skipped. productName is optional, and a
                        // failed match yields an empty string.
                        if (numch.Success && serial.Success)
                        {
                            // A digit run beyond Int32 range throws OverflowException, which the
                            // SocketException handler does not catch.
                            int numChannels = Int32.Parse(numch.Groups[1].Value);
                            string serialNumber = serial.Groups[1].Value;

                            string productName = prodname.Groups[1].Value;
                            boardinfos.Add(new Xn(receivedip, numChannels, serialNumber, productName));
                        }
                    }
                    catch (SocketException e)
                    {
                        if (e.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut)
                        {
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return boardinfos;
        }
    }
}
