/*
 * Drives an ESP module over a serial port. Each public Cmd method wraps one request in a command
 * object and queues it, and one background worker thread runs the queued commands one at a time;
 * that thread starts when the port reports connected. Serial lines from the ComController are
 * parsed into received-data and connection notifications, which are queued too and delivered by
 * the worker through the DataReceived and ConnectionChanged properties. All three queues share the
 * commandQueue monitor, and every producer pulses it to wake the worker. ScanEspSerialPort probes
 * each port with an AP-config query to find a device that answers.
 */
using System.IO.Ports;
using System.Threading;
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

namespace EspController
{
    public class EspDevice
    {
        /// <summary>
        /// Each Connect replaces this with a new instance, and it is null until the first Connect,
        /// so IsOpen and Close check for null.
        /// </summary>
        internal ComController comController;

        /// <summary>
        /// Prefix of serial lines that announce incoming network data; EspDataReceived splits these
        /// lines into fields.
        /// </summary>
        private const String PLUS_IPD = "+IPD,";

        private long MaxResponseTimeout { get; set; }

        /*
         * Command buffer
         */
        private Queue<EspCommand> commandQueue = new Queue<EspCommand>();
        /*
         * Notification buffer
         */
        private Queue<EspDataReceivedArgs> dataReceivedArgsQueue = new Queue<EspDataReceivedArgs>();
        /*
         * Notification buffer
         */
        private Queue<EspConnectArgs> connectArgsQueue = new Queue<EspConnectArgs>();

        /// <summary>
        /// Milliseconds the worker waits between Run calls of a command. With the 500-step limit in
        /// WriteThreadRunnable, this gives a stalled command about 5 s before it is abandoned.
        /// </summary>
        private int loopInterval = 10;

        public EspDevice()
        {
            MaxResponseTimeout = 4000;  // 4s
        }

        /// <summary>
        /// Throws if a port is already open; otherwise builds a fresh ComController. Both handlers
        /// are attached before OpenSerialPort, so a connect notification raised during the open
        /// still reaches ComConnectionChanged, which starts the worker thread.
        /// </summary>
        public void Connect(String portName)
        {
            if (comController != null && comController.IsOpen)
            {
                throw new Exception("Esp Controller has opened!");
            }
            comController = new ComController();
            Console.WriteLine("init ComController");
            comController.ConnectionChanged += ComConnectionChanged;
            comController.DataReceived += EspDataReceived;
            comController.OpenSerialPort(portName);
        }

        /// <summary>
        /// Does nothing when no port is open. DataReceived is detached first so no more lines are
        /// queued. ConnectionChanged stays attached so the close notification still reaches
        /// ComConnectionChanged, which wakes the worker.
        /// </summary>
        public void Close()
        {
            if (comController == null || !comController.IsOpen)
            {
                return;
            }
            comController.DataReceived -= EspDataReceived;
            comController.CloseSerialPort();
        }

        public bool IsOpen
        {
            get { return comController != null && comController.IsOpen; }
        }

        /// <summary>
        /// Every Cmd method follows this pattern: build the command, attach the typed callback,
        /// queue it and return at once. The worker runs commands one at a time in the order they
        /// were queued.
        /// </summary>
        public void CmdGetEspVersion(CmdCallbackHandler<EspGMRArgs> callback)
        {
            EspCmdGMR cmd = new EspCmdGMR(this);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        /// <summary>
        /// Invoked on the worker thread after the queue lock is released, once per dequeued
        /// notification.
        /// </summary>
        public DataReceivedHandler DataReceived { get; set; }

        public ConnectionChangedHandler ConnectionChanged { get; set; }

        public ResponseTimeoutHandler ResponseTimeout { get; set; }

        public EspDeviceStateChangedHandler DeviceStateChanged { get; set; }

        public void CmdStartAp(String ssid, String passwd, int channel,
            CmdCallbackHandler<EspStartApArgs> callback)
        {
            EspCmdStartAP cmd = new EspCmdStartAP(this, ssid, passwd, channel);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdStartTcpServer(int port, CmdCallbackHandler<EspStartTcpServerArgs> callback)
        {
            EspCmdStartTcpServer cmd = new EspCmdStartTcpServer(this, port);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdStopTcpServer(CmdCallbackHandler<EspArgs> callback)
        {
            EspCmdStopTcpServer cmd = new EspCmdStopTcpServer(this);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdStartListenUdp(int port, int connectionId, 
            CmdCallbackHandler<EspStartListenUdpArgs> callback)
        {
            EspCmdStartListenUdp cmd = new EspCmdStartListenUdp(this, port, connectionId);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdCloseConnection(int connectionId, CmdCallbackHandler<EspArgs> callback)
        {
            EspCmdCloseConnection cmd = new EspCmdCloseConnection(this, connectionId);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdSendTcp(int connectionId, byte[] data, int offset, int count, 
            CmdCallbackHandler<EspSendTcpDataArgs> callback)
        {
            EspCmdSendTcp cmd = new EspCmdSendTcp(this, connectionId, data, offset, count);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdSendUdp(int connectionId, String ipAddress, int port, 
            byte[] data, int offset, int count, CmdCallbackHandler<EspSendUdpDataArgs> callback)
        {
            EspCmdSendUdp cmd = new EspCmdSendUdp(this, connectionId, ipAddress, port, data, offset, count);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdSendBroadcast(int connectionId, int port, byte[] data, int offset, int count,
            CmdCallbackHandler<EspSendBroadcastDataArgs> callback)
        {
            EspCmdSendBroadcast cmd = new EspCmdSendBroadcast(this, connectionId, port, data, offset, count);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdGetCurApConfig(CmdCallbackHandler<EspGetCurApConfigArgs> callback)
        {
            EspCmdGetCurApConfig cmd = new EspCmdGetCurApConfig(this);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdSetRfPower(int power, CmdCallbackHandler<EspArgs> callback)
        {
            EspCmdSetRfPower cmd = new EspCmdSetRfPower(this, power);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdGetConnections(CmdCallbackHandler<EspGetConnectionArgs> callback)
        {
            EspCmdGetConnections cmd = new EspCmdGetConnections(this);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        public void CmdGetStations(CmdCallbackHandler<EspGetStationsArgs> callback)
        {
            EspCmdGetStations cmd = new EspCmdGetStations(this);
            cmd.Callback = callback;
            WriteCommandToBuffer(cmd);
        }

        /// <summary>
        /// Enqueue and pulse happen under the same lock the worker waits on, so a worker blocked in
        /// Monitor.Wait wakes at once instead of after its 1 s timeout.
        /// </summary>
        private void WriteCommandToBuffer(EspCommand command)
        {
            lock (commandQueue)
            {
                commandQueue.Enqueue(command);
                Monitor.PulseAll(commandQueue);
            }
        }

        /// <summary>
        /// Worker loop started by ComConnectionChanged; runs until the port closes, then reports
        /// STATE_CLOSED through DeviceStateChanged.
        /// </summary>
        private void WriteThreadRunnable()
        {
            // Timestamp of the previous pass; a gap of more than 5 s between passes is logged as
            // LOOP WAIT.
            var start = DateTime.Now;
            // Counts failing commands for the whole life of the worker and is never reset, even
            // after successful commands.
            var comErrorCnt = 0;
            while (IsOpen)
            {
                var loopCost = DateTime.Now - start;
                var loopMs = loopCost.TotalMilliseconds;
                if (loopMs > 5000)
                {
                    Console.WriteLine("LOOP WAIT: " + loopMs);
                }
                start = DateTime.Now;
                EspCommand command = null;
                EspDataReceivedArgs dataArgs = null;
                EspConnectArgs connArgs = null;
                lock (commandQueue)
                {
                    // The worker waits only when all three queues are empty, and for at most 1 s,
                    // so the loop rechecks IsOpen at least once a second even if nothing pulses.
                    if (commandQueue.Count() == 0 && dataReceivedArgsQueue.Count() == 0 && connectArgsQueue.Count() == 0)
                    {
                        Monitor.Wait(commandQueue, 1000);
                    }
                    // Each pass takes at most one item from each queue, so a burst of
                    // notifications is interleaved with commands instead of one queue being
                    // drained first.
                    if (dataReceivedArgsQueue.Count() != 0)
                    {
                        dataArgs = dataReceivedArgsQueue.Dequeue();
                    }
                    if (connectArgsQueue.Count() != 0)
                    {
                        connArgs = connectArgsQueue.Dequeue();
                    }
                    if (commandQueue.Count() != 0)
                    {
                        command = commandQueue.Dequeue();
                    }
                }
                // The handlers run after the lock is released, so a slow handler does not stop
                // EspDataReceived from queuing more notifications.
                if (dataArgs != null && DataReceived != null)
                {
                    DataReceived(this, dataArgs);
                }
                if (connArgs != null && ConnectionChanged != null)
                {
                    ConnectionChanged(this, connArgs);
                }
                if (command != null)
                {
                    // Run is called repeatedly. A status from 0 to 99 means continue, 100 or more
                    // ends the command, and a negative value is an error. This counter counts
                    // calls since the status last changed.
                    var stepsWithoutProgress = 0;
                    try
                    {
                        var commandStart = DateTime.Now;
                        // OnCreate runs before the first Run. The finally block calls OnDestroy
                        // even if OnCreate or Run throws or the loop breaks.
                        command.OnCreate();
                        var status = 0;
                        var oldStatus = 0;
                        while (status >= 0 && status < 100 && IsOpen)
                        {
                            oldStatus = status;
                            status = command.Run();
                            if (oldStatus != status)
                            {
                                stepsWithoutProgress = 0;
                            }
                            // The predicate is always false, so this only waits out loopInterval
                            // milliseconds between steps.
                            SpinWait.SpinUntil(() => false, loopInterval);
                            stepsWithoutProgress++;
                            maxCommandWait = Math.Max(stepsWithoutProgress, maxCommandWait);
                            // Example: with loopInterval 10, 500 calls that leave the status
                            // unchanged take at least 5 s. The command is then abandoned, and the
                            // error count does not increase.
                            if (stepsWithoutProgress > 500)
                            {
                                Console.WriteLine("command: " + command);
                                Console.WriteLine("time out: " + (DateTime.Now - commandStart).TotalMilliseconds);
                                break;
                            }
                        }
                        if ((DateTime.Now - commandStart).TotalMilliseconds > 1000)
                            Console.WriteLine("command cost: " + (DateTime.Now - commandStart).TotalMilliseconds);
                        if (status < 0)
                        {
                            Console.WriteLine("command: " + command);
                            Console.WriteLine("error");
                            // This uses a post-increment. The first and second failures compare 0
                            // and 1 against 1 and carry on. The third failure compares 2, closes
                            // the port and leaves the worker loop.
                            if (comErrorCnt++ > 1 && comController != null)
                            {
                                comController.CloseSerialPort();
                                break;
                            }
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        command.OnDestroy();
                    }
                }
            }

            Console.WriteLine("QUIT WRITE COMMAND......");
            Console.WriteLine("max command wait: " + maxCommandWait);
            // Reached on every exit from the loop, whether the port closed elsewhere or the worker
            // stopped after repeated command errors.
            var args = new EspDeviceStateChangedArgs();
            args.IsOk = true;
            args.State = EspDeviceStateChangedArgs.STATE_CLOSED;
            if (DeviceStateChanged != null)
            {
                DeviceStateChanged(this, args);
            }
        }

        /// <summary>
        /// Process all received serial data
        /// </summary>
        private void EspDataReceived(object sender, String line, byte[] data)
        {
            if (line.StartsWith(PLUS_IPD))
            {
                var arr = line.Split(new char[]{ ',', ':'});
                // A line with fewer than five fields is dropped and raises no notification.
                if (arr.Length < 5)
                {
                    return;
                }
                var args = new EspDataReceivedArgs();
                args.ConnectionId = int.Parse(arr[1]);
                args.Data = data;
                args.IsOk = true;
                args.RemoteIpAddress = arr[3];
                args.RemotePort = int.Parse(arr[4]);
                lock (commandQueue)
                {
                    dataReceivedArgsQueue.Enqueue(args);
                    Monitor.PulseAll(commandQueue);
                }
            }
            else if (Regex.IsMatch(line, "[0-4],CONNECT FAIL"))
            {
                Console.WriteLine("last ipd: " + comController.ipdStart + "-" + comController.ipdEnd);
                Console.WriteLine("CONNECT FAILED////////////////");

                // This branch is tested before the ^[0-4],CONNECT pattern below, because that
                // pattern would also match a CONNECT FAIL line. The connection id is taken from
                // the line's first character.
                var args = new EspConnectArgs();
                args.IsOk = true;
                args.ConnectionState = EspConnectArgs.STATE_CONNECT_FAIL;
                args.ConnectionId = int.Parse(line.Substring(0, 1));
                lock (commandQueue)
                {
                    connectArgsQueue.Enqueue(args);
                    Monitor.PulseAll(commandQueue);
                }
            }
            else if (Regex.IsMatch(line, "^[0-4],CLOSED"))
            {
                Console.WriteLine("last ipd: " + comController.ipdStart + "-" + comController.ipdEnd);

                var args = new EspConnectArgs();
                args.IsOk = true;
                args.ConnectionState = EspConnectArgs.STATE_CLOSED;
                args.ConnectionId = int.Parse(line.Substring(0, 1));
                lock (commandQueue)
                {
                    connectArgsQueue.Enqueue(args);
                    Monitor.PulseAll(commandQueue);
                }
            }
            else if (Regex.IsMatch(line, "^[0-4],CONNECT"))
            {
                // Reached only when neither the CONNECT FAIL pattern nor the CLOSED pattern
                // matched.
                var args = new EspConnectArgs();
                args.IsOk = true;
                args.ConnectionState = EspConnectArgs.STATE_CONNECT;
                args.ConnectionId = int.Parse(line.Substring(0, 1));
                lock (commandQueue)
                {
                    connectArgsQueue.Enqueue(args);
                    Monitor.PulseAll(commandQueue);
                }
            }
        }

        /// <summary>
        /// ComController connection status changed
        /// </summary>
        private void ComConnectionChanged(object sender, bool isConnect)
        {
            // The worker is a background thread, so it does not keep the process alive. The
            // reported state is always 1 here, because this branch runs only when isConnect is
            // true.
            if (isConnect)
            {
                var thread = new Thread(new ThreadStart(WriteThreadRunnable));
                thread.IsBackground = true;
                thread.Start();
                var args = new EspDeviceStateChangedArgs();
                args.IsOk = true;
                args.State = (isConnect ? 1 : 0);
                if (DeviceStateChanged != null)
                {
                    DeviceStateChanged(this, args);
                }
            }
            else
            {
                // On disconnect this handler is detached, and the worker is pulsed so it rechecks
                // IsOpen at once instead of after its 1 s wait. The worker then reports
                // STATE_CLOSED itself.
                comController.ConnectionChanged -= ComConnectionChanged;
                lock (commandQueue)
                {
                    // Wake up write thread
                    Monitor.PulseAll(commandQueue);
                }
            }
        }

        /// <summary>
        /// Scan all serial ports and find Esp Device. If failed, return null
        /// </summary>
        public static EspDevice ScanEspSerialPort()
        {
            // Tries each port in turn and returns the first device that answers. Because
            // waittingScan is static, only one scan can run at a time.
            String[] ports = ComController.GetSerialPorts();
            foreach (var portName in ports)
            {
                EspDevice device = new EspDevice();
                try
                {
                    device.Connect(portName);
                }
                catch (Exception)
                {
                    continue;
                }
                try
                {
                    // The timeout callback closes the device and pulses. The success callback
                    // clears waittingScan only when an SSID came back, and then pulses.
                    device.ResponseTimeout += EspScanTimeoutCallback;
                    waittingScan = true;
                    device.CmdGetCurApConfig(EspScanSuccessCallback);
                    // Waits up to 500 ms. The result depends on the flag, not on the wake-up, so a
                    // reply that arrives before Wait is entered still counts once the full 500 ms
                    // have passed.
                    lock (device)
                    {
                        Monitor.Wait(device, 500);
                    }
                    if (waittingScan)
                    {
                        device.Close();
                        continue;
                    }
                    else
                    {
                        // If the reply succeeded but the port has closed since then, the loop
                        // moves on to the next port without calling Close.
                        if (device.IsOpen)
                        {
                            return device;
                        }
                    }
                }
                finally
                {
                    device.ResponseTimeout -= EspScanTimeoutCallback;
                }
            }
            return null;
        }

        private static void EspScanSuccessCallback(object sender, EspGetCurApConfigArgs args)
        {
            // Locks and pulses sender, so it wakes the waiting scan only if sender is the same
            // EspDevice object that ScanEspSerialPort waits on.
            lock (sender)
            {
                if (args.Ssid != null)
                {
                    waittingScan = false;
                }
                Monitor.PulseAll(sender);
            }
        }

        private static void EspScanTimeoutCallback(EspDevice device, EspResponseTimeoutArgs args)
        {
            // The flag stays set here, so ScanEspSerialPort treats this port as failed and moves
            // on.
            lock (device)
            {
                device.Close();
                Monitor.PulseAll(device);
            }
        }

        /// <summary>
        /// Shared by every device being scanned. It is set before each probe and cleared only by a
        /// reply that carries an SSID.
        /// </summary>
        private static bool waittingScan = false;

        /// <summary>
        /// The largest stepsWithoutProgress value the worker has seen, logged when the worker
        /// exits.
        /// </summary>
        private int maxCommandWait;
    }
}
