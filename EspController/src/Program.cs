/*
 * Drives an ESP serial module from the console. It finds the device, subscribes to its connection
 * and data events, then loops forever turning typed words into device commands. Each command gets
 * a static callback that prints its result when the device reports back. The loop has no exit, so
 * the program runs until the process is ended.
 */
using System;
using System.Linq;

namespace EspController
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("esp driver...");

            // Exits when no port answered the probe.
            EspDevice device = EspDevice.ScanEspSerialPort();
            // A null device means the scan found nothing, and the program ends here before any
            // events are attached.
            if (device == null)
            {
                Console.WriteLine("No Device Found");
                return;
            }

            // Both events are attached before the first command is sent, so connection changes and
            // incoming data from any command are printed.
            device.ConnectionChanged += EspConnectionChanged;
            device.DataReceived += EspDataReceived;

            while (true)
            {
                // Not all listed options are handled; the accepted inputs are the case labels
                // below.
                Console.WriteLine("input command: (s)earch, cancel search(us), (c)onnect, (d)isconnect, start hosted network(h), stop hosted network(p), (g)et hosted network status:");
                String s = Console.ReadLine();
                // Input is matched as the whole line, case-sensitive, so "TCP" or "tcp " with a
                // trailing space falls through and nothing is sent.
                switch (s)
                {
                    case "t":
                        device.CmdGetEspVersion(EspCmdGMRCallback);
                        break;
                    case "a":
                        device.CmdStartAp("PFM_2232", "12345678", 11, EspCmdStartApCallback);
                        break;
                    case "tcp":
                        // Starts a TCP server on port 1002; the port printed on success comes back
                        // in the callback arguments.
                        device.CmdStartTcpServer(1002, EspCmdStartTcpServerCallback);
                        break;
                    case "send tcp":
                        // ASCII "012345" followed by CR LF, sent on connection 0 with no callback.
                        byte[] payload = new byte[] { 48, 49, 50, 51, 52, 53, 13, 10 };
                        // Offset 0 and the full array length send the whole payload.
                        device.CmdSendTcp(0, payload, 0, payload.Length, null);
                        break;
                    case "status":
                        device.CmdGetConnections(EspCmdGetConnectionsCallback);
                        break;
                    case "stations":
                        device.CmdGetStations(EspCmdGetStationsCallback);
                        break;
                }
            }
        }

        private static void EspCmdGMRCallback(object sender, EspGMRArgs args)
        {
            Console.WriteLine("AT VERSION: " + args.ATVersion);
        }

        private static void EspCmdStartApCallback(object sender, EspStartApArgs args)
        {
            // On failure only a fixed message is printed, with no detail from the arguments.
            if (args.IsOk)
            {
                Console.WriteLine("ap start ok: " + args.Ssid + ", " + args.Passwd);
            }
            else
            {
                Console.WriteLine("ap start failed");
            }
        }

        private static void EspCmdStartTcpServerCallback(object sender, EspStartTcpServerArgs args)
        {
            if (args.IsOk)
            {
                Console.WriteLine("tcp server start ok: " + args.Port);
            }
            else
            {
                Console.WriteLine("tcp server start failed");
            }
        }

        private static void EspCmdGetStationsCallback(object sender, EspGetStationsArgs args)
        {
            if (args.IsOk)
            {
                // The station count is printed first, then one line per station with its IP and
                // MAC address.
                Console.WriteLine("get stations ok: " + args.Stations.Length);
                for (int i = 0; i < args.Stations.Length; i++)
                {
                    Console.WriteLine("station: " + args.Stations[i].IpAddress + ", " + args.Stations[i].MacAddress);
                }
            }
            else
            {
                Console.WriteLine("get stations failed");
            }
        }

        /// <summary>
        /// Prints the overall status and then one line per connection.
        /// </summary>
        private static void EspCmdGetConnectionsCallback(object sender, EspGetConnectionArgs args)
        {
            if (args.IsOk)
            {
                // Count() from System.Linq gives the same number as the Length that bounds the
                // loop below.
                Console.WriteLine("get connection status ok: " + args.Status + 
                    ", cnt: " + args.Connections.Count());
                for (int i = 0; i < args.Connections.Length; i++)
                {
                    var conn = args.Connections[i];
                    Console.WriteLine("connection: " + conn.ConnectionId
                        + ", " + conn.Type + ", " + conn.RemoteIpAddress);
                }               
            }
            else
            {
                Console.WriteLine("get connection failed");
            }
        }

        /// <summary>
        /// State 0 is connect; both 1 (closed) and 2 (connect failed) print as disconnected.
        /// </summary>
        private static void EspConnectionChanged(EspDevice device, EspConnectArgs args) 
        {
            // Any state other than STATE_CONNECT takes the else branch.
            if (args.ConnectionState == EspConnectArgs.STATE_CONNECT)
            {
                Console.WriteLine("connected: " + args.ConnectionId);
            }
            else
            {
                Console.WriteLine("disconnected: " + args.ConnectionId);
            }
        }

        /// <summary>
        /// Runs on the device worker thread, so console output may interleave with the prompt loop.
        /// </summary>
        private static void EspDataReceived(EspDevice device, EspDataReceivedArgs args)
        {
            Console.WriteLine("data received from: "
                + args.ConnectionId + ", " + args.RemoteIpAddress + ", "
                + args.RemotePort);
            for (int i = 0; i < args.Data.Length; i++)
            {
                // Each byte prints as two lowercase hex digits and a comma, so the bytes 10 and
                // 255 appear as "0a,ff,".
                Console.Write("{0:x2},", args.Data[i]);
            }
            // Ends the hex line so the next message starts on a fresh line.
            Console.WriteLine();
        }
    }
}
