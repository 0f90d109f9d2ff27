/*
 * Sends one payload to every known station address in turn. Run writes each command, and
 * DataReceived, on the serial reader thread, advances the state as replies arrive. AT+CWLIF
 * collects station addresses, and AT+CIPAP? adds five addresses derived from the access point
 * address. Then, for each address, AT+CIPSEND names the target and remotePort, the "> " prompt
 * triggers writing the bytes, and SEND OK or SEND FAIL moves on to the next address. The callback
 * is invoked on every Run call made in an end state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace EspController
{
    class EspCmdSendBroadcast : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_GET_STATIONS = 1;
        const int STATE_GET_STATION_FINISHED = 2;
        const int STATE_GET_APIP = 3;
        const int STATE_GET_APIP_FINISHED = 4;
        const int STATE_SET_PARAMS = 5;
        const int STATE_SET_PARAMS_FINISHED = 6;
        const int STATE_SEND_DATA = 7;
        const int STATE_FINISHED = 8;
        const int STATE_ERROR = -1;
        const string OK = "OK";
        const string ERROR = "ERROR";
        const string SEND_OK = "SEND OK";
        const string SEND_FAIL = "SEND FAIL";
        const string APIP_HEADER = "+CIPAP:ip:";
        const string READY_TO_SEND = "> ";
        int state;
        int connectionId, remotePort;
        byte[] data;
        int offset;
        int count;
        int stationIndex;
        /// <summary>
        /// Holds the target addresses in send order; stationIndex points at the one currently being
        /// sent to.
        /// </summary>
        List<string> stationIpAddresses = new List<string>();
        EspSendBroadcastDataArgs args;

        public EspCmdSendBroadcast(EspDevice device, int connectionId, int remotePort, byte[] data, int offset, int count) : base(device)
        {
            this.connectionId = connectionId;
            this.remotePort = remotePort;
            this.data = data;
            this.offset = offset;
            // Clips count to the bytes after offset. For example, 10 bytes with offset 4 and count
            // 100 give 6.
            this.count = Math.Min(count, data.Length - offset);
            this.args = new EspSendBroadcastDataArgs();
            this.args.Length = this.count;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            this.Device.comController.DataReceived += DataReceived;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            this.Device.comController.DataReceived -= DataReceived;
        }

        public override int Run()
        {
            switch (state)
            {
                case STATE_START:
                    state = STATE_GET_STATIONS;
                    Device.comController.Write("AT+CWLIF\r\n");
                    return 10;
                case STATE_GET_STATIONS:
                    return 20;
                case STATE_GET_STATION_FINISHED:
                    Device.comController.Write("AT+CIPAP?\r\n");
                    state = STATE_GET_APIP;
                    return 30;
                case STATE_GET_APIP:
                    return 40;
                case STATE_GET_APIP_FINISHED:
                    this.Device.comController.Write("AT+CIPSEND=" + connectionId + "," + count + ",\"" + stationIpAddresses[stationIndex] + "\"," + remotePort + "\r\n");
                    state = STATE_SET_PARAMS;
                    return 50;
                case STATE_SET_PARAMS:
                    return 60;
                case STATE_SET_PARAMS_FINISHED:
                    Device.comController.Write(this.data, this.offset, this.count);
                    state = STATE_SEND_DATA;
                    return 80;
                case STATE_SEND_DATA:
                    return 90;
                case STATE_FINISHED:
                    this.InvokeCallback();
                    return 100;
                case STATE_ERROR:
                    this.InvokeCallback();
                    return -1;
            }
            return -1;
        }

        void DataReceived(object sender, string line, byte[] data)
        {
            if (line.StartsWith(READY_TO_SEND))
            {
                // The prompt counts only after CIPSEND has been written, so a stray prompt in any
                // other state is ignored.
                if (this.state == STATE_SET_PARAMS)
                {
                    this.state = STATE_SET_PARAMS_FINISHED;
                }
            }
            else if (line.StartsWith(OK))
            {
                // OK advances only the two query steps; the OK that follows CIPSEND is ignored.
                if (state == STATE_GET_STATIONS)
                {
                    state = STATE_GET_STATION_FINISHED;
                }
                else if (state == STATE_GET_APIP)
                {
                    state = STATE_GET_APIP_FINISHED;
                    stationIndex = 0;
                }
            }
            else if (line.StartsWith(SEND_OK) || line.StartsWith(SEND_FAIL))
            {
                // A failure is only logged. The loop still moves on to the next address, and IsOk
                // is set true after the last one either way.
                if (line.StartsWith(SEND_FAIL))
                {
                    Console.WriteLine("send broadcast fail...");
                }
                if (stationIndex < stationIpAddresses.Count() - 1)
                {
                    stationIndex++;
                    state = STATE_GET_APIP_FINISHED;
                }
                else
                {
                    args.IsOk = true;
                    state = STATE_FINISHED;
                }
            }
            else if (line.StartsWith(ERROR))
            {
                args.IsOk = false;
                state = STATE_ERROR;
            }
            else if (line.StartsWith(APIP_HEADER))
            {
                string ip = line.Substring(APIP_HEADER.Length).Replace("\"", "");
                string prefix = ip.Substring(0, ip.LastIndexOf('.') + 1);
                for (int ipEnd = 0; ipEnd < 5; ipEnd++)
                {
                    string station = prefix + (ipEnd + 2);
                    if (!stationIpAddresses.Contains(station))
                    {
                        stationIpAddresses.Add(station);
                    }
                }
            }
            else if (Regex.IsMatch(line, @"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3},[a-f0-9]{1,2}:[a-f0-9]{1,2}:[a-f0-9]{1,2}:[a-f0-9]{1,2}:[a-f0-9]{1,2}"))
            {
                string[] elem = line.Split(',');
                // Addresses from AT+CWLIF are added without a duplicate check, ahead of the
                // derived ones, since that query runs first.
                stationIpAddresses.Add(elem[0].Trim());
            }
        }

        void InvokeCallback()
        {
            var cb = this.Callback as CmdCallbackHandler<EspSendBroadcastDataArgs>;
            if (cb != null)
                cb(Device, args);
        }
    }
}
