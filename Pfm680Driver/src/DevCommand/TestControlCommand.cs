/*
 * Builds a CMD_TEST_CONTROL frame whose parameters are a mode byte, optionally followed by a
 * calibration-volume byte. The one-argument form rejects the two calibration modes.
 */
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;
using System;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 控制测试命令
    /// </summary>
    class TestControlCommand : DataFrame
    {
        public const int MODEL_STOP_TEST = 0x00;
        public const int MODEL_START_FVC_TEST = 0x01;
        public const int MODEL_START_VC_TEST = 0x02;
        public const int MODEL_START_MVV_TEST = 0x03;
        public const int MODEL_START_MV_TEST = 0x04;
        public const int MODEL_START_VOLUME_CALIBRATION = 0x05;
        public const int MODEL_START_THREE_FLOW_CALIBRATION = 0x06;
        public const int MODEL_SAVE_CALIBRATION_COEFFICIENTS = 0x07;
        public const int MODEL_RESTART_TEST = 0x08;

        public TestControlCommand(int model)
            : base(CMD_TEST_CONTROL, new byte[] { (byte)(model & 0xff) })
        {
            // This check runs after the base constructor has already built the frame. Throwing
            // discards the whole object.
            switch (model)
            {
                case MODEL_START_VOLUME_CALIBRATION:
                case MODEL_START_THREE_FLOW_CALIBRATION:
                    throw new Exception("model MODEL_START_VOLUME_CALIBRATION and MODEL_START_THREE_FLOW_CALIBRATION must have an parameter calibrationVolume");
            }
        }

        /// <summary>
        /// Both values keep only their low 8 bits, so a calibrationVolume of 300 is sent as 44. The
        /// mode is not checked here.
        /// </summary>
        public TestControlCommand(int model, int calibrationVolume)
            : base(CMD_TEST_CONTROL, new byte[] { (byte)(model & 0xff), (byte)(calibrationVolume & 0xff) })
        {
        }
    }
}
