/*
 * Builds a CMD_UPLOAD_INSPECTION_RESULT frame asking for the listed result types of one
 * inspection. The parameters are the 4-byte inspection id, a count byte, and one byte per type.
 */
using Pfm680Driver.DevDataHandler;
using Pfm680Driver.Data;
using System;

namespace Pfm680Driver.DevCommand
{
    /// <summary>
    /// 上传检测结果命令
    /// </summary>
    class UploadInspectionResultCommand : DataFrame
    {
        public const int TYPE_FVC = 0x01;
        public const int TYPE_FV_CURVE = 0x02;
        public const int TYPE_VT_CURVE = 0x03;
        public const int TYPE_VC = 0x04;
        public const int TYPE_VC_CURVE = 0x05;
        public const int TYPE_MVV = 0x06;
        public const int TYPE_MVV_CURVE = 0x07;
        public const int TYPE_ALL_END = 0xfe;

        public UploadInspectionResultCommand(uint inspectionId, int[] dataType)
            : base(CMD_UPLOAD_INSPECTION_RESULT, null)
        {
            InitParams(inspectionId, dataType);
        }

        private void InitParams(uint  inspectionId, int[] dataType)
        {

            // The block is 4 id bytes, 1 count byte, and one byte per type, so three types give 8
            // bytes. A null dataType throws here.
            int length = 5 + dataType.Length;
            byte[] value = new byte[length];

            int offset = 0;
            Array.Copy(BitConverter.GetBytes(inspectionId), 0, value, offset, 4);
            offset += 4;


            // The count wraps above 255 types, for example 256 becomes 0, yet every type byte is
            // still written.
            value[offset] = (byte)(dataType.Length & 0xff);
            offset++;


            for (int i = 0; i < dataType.Length; i++)
            {
                value[offset++] = (byte)(dataType[i] & 0xff);
            }

            Params = value;
        }
    }
}
