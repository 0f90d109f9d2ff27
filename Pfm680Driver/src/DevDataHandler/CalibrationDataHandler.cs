/*
 * Decodes a calibration-result frame into one of two record types and hands the record to the
 * context. The first parameter byte selects the layout. A value of 0 gives a single-flow record
 * with three inspiration and three expiration volumes. Any other value gives a three-flow record
 * with six averages and nine volumes per direction. Both layouts share the same environment
 * header, and both end with a result-type byte. After the context callback returns, the device is
 * acknowledged.
 */
using System;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevDataHandler
{
    class CalibrationDataHandler : BaseDevDataHandler
    {
        public CalibrationDataHandler() : base(Data.DataFrame.CMD_DOWNLOAD_CALIBRATION_RESULT_DATA)
        { }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            int off = 0;
            // Any nonzero flag takes the three-flow branch, not only the value 1.
            int flag = frame.Params[off] & 0xFF;
            off++;
            if (flag == 0)
            {
                DevCalibrationData data = new DevCalibrationData();
                // Single-flow layout: temperature at bytes 1–2, humidity at 3, pressure at 4–5,
                // and cylinder volume at 6. Int16 fields are read in the host byte order, and
                // unsigned values above 32767 come out negative.
                data.EnvTemperature = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.EnvHumidity = frame.Params[off] & 0xFF;
                off++;
                data.EnvBarometricPressure = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.CalibrationCylinderVolume = frame.Params[off] & 0xFF;
                off++;
                // The handler assumes the timestamp occupies six bytes (7–12), so the offset moves
                // by 6 whatever ToTimestamp reads.
                data.Time = TimeUtils.ToTimestamp(frame.Params, off);
                off += 6;
                data.ExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumeAverate = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes = new int[3];
                data.ExpirationVolumes = new int[3];

                // On the wire, the three inspiration volumes (bytes 17–22) come before the three
                // expiration volumes (23–28). This is the reverse of the order of the averages.
                data.InspirationVolumes[0] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[1] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[2] = BitConverter.ToInt16(frame.Params, off);
                off += 2;

                data.ExpirationVolumes[0] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[1] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[2] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                
                // The result type sits at byte 29, so a single-flow frame needs at least 30
                // parameter bytes. A shorter array throws before the context is notified.
                data.CaliResultType = frame.Params[off] & 0xFF;
                off++;

                context.DevCalibrationDataReceived(data);
            }
            else
            {
                // The three-flow header is laid out exactly like the single-flow one, bytes 1–12.
                DevCalibrationTrisFlowData data = new DevCalibrationTrisFlowData();
                data.EnvTemperature = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.EnvHumidity = frame.Params[off] & 0xFF;
                off++;
                data.EnvBarometricPressure = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.CalibrationCylinderVolume = frame.Params[off] & 0xFF;
                off++;
                data.Time = TimeUtils.ToTimestamp(frame.Params, off);
                off += 6;

                // The six averages occupy bytes 13–24 as expiration/inspiration pairs for low,
                // middle and high flow.
                data.LowExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.LowInspirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.MiddleExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.MiddleInspirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.HightExpirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.HightInspirationVolumeAverage = BitConverter.ToInt16(frame.Params, off);
                off += 2;

                // Nine inspiration values fill bytes 25–42.
                data.InspirationVolumes = new int[9];
                data.ExpirationVolumes = new int[9];
                data.InspirationVolumes[0] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[1] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[2] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[3] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[4] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[5] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[6] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[7] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.InspirationVolumes[8] = BitConverter.ToInt16(frame.Params, off);
                off += 2;

                // Nine expiration values follow at bytes 43–60.
                data.ExpirationVolumes[0] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[1] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[2] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[3] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[4] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[5] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[6] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[7] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                data.ExpirationVolumes[8] = BitConverter.ToInt16(frame.Params, off);
                off += 2;
                
                // The result type is at byte 61, so this branch needs 62 parameter bytes.
                data.CheckResultType = frame.Params[off] & 0xFF;
                off++;

                context.DevCalibrationTrisFlowDataReceived(data);
            }


            // Both branches reply with the same command and the single byte 0x01.
            return new Data.DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
