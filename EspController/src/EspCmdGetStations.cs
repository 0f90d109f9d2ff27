/*
 * Lists the stations joined to the device's access point with AT+CWLIF. Each reply line that looks
 * like an address and MAC pair becomes an EspStation. OK publishes the list and ERROR an empty
 * one. Run invokes the callback on every call made in either end state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace EspController
{
    class EspCmdGetStations : EspCommand
    {
        const int STATE_START = 0;
        const int STATE_START_GET_STATIONS = 1;
        const int STATE_FINISHED = 2;
        const int STATE_ERROR = -1;
        const string OK = "OK";
        const string ERROR = "ERROR";
        int state;
        EspGetStationsArgs args;
        List<EspStation> stations = new List<EspStation>();

        public EspCmdGetStations(EspDevice device) : base(device)
        {
            this.args = new EspGetStationsArgs();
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
                    state = STATE_START_GET_STATIONS;
                    Device.comController.Write("AT+CWLIF\r\n");
                    return 30;
                case STATE_START_GET_STATIONS:
                    return 60;
                case STATE_FINISHED:
                    InvokeCallback();
                    return 100;
                case STATE_ERROR:
                    InvokeCallback();
                    return -1;
            }
            return -1;
        }

        void DataReceived(object sender, string line, byte[] data)
        {
            if (Regex.IsMatch(line, @"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3},[a-f0-9]{1,2}:[a-f0-9]{1,2}:[a-f0-9]{1,2}:[a-f0-9]{1,2}:[a-f0-9]{1,2}"))
            {
                var station = new EspStation();
                string[] elem = line.Split(',');
                // Trim removes the newline left on the MAC.
                station.IpAddress = elem[0].Trim();
                station.MacAddress = elem[1].Trim();
                stations.Add(station);
            }
            else if (line.StartsWith(OK))
            {
                args.IsOk = true;
                // Stations is assigned only here or on ERROR, and those are the only paths into
                // the states that invoke the callback, so it is never null there.
                args.Stations = stations.ToArray();
                state = STATE_FINISHED;
            }
            else if (line.StartsWith(ERROR))
            {
                args.IsOk = false;
                args.Stations = new EspStation[0];
                state = STATE_ERROR;
            }
        }

        void InvokeCallback()
        {
            var cb = this.Callback as CmdCallbackHandler<EspGetStationsArgs>;
            if (cb != null)
                cb(Device, args);
        }
    }
}
