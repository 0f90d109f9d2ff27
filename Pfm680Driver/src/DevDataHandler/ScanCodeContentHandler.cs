/*
 * Reads a string from the start of the frame parameters, passes it to the context, and
 * acknowledges with the byte 0x01.
 */
using Pfm680Driver.Data;

namespace Pfm680Driver.DevDataHandler
{
    class ScanCodeContentHandler : BaseDevDataHandler
    {
        string _value;

        public ScanCodeContentHandler() : base(DataFrame.CMD_UPLOAD_SCAN_CODE_CONTENT)
        { }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            int off = 0;
            byte[] reqParams = frame.Params;

            _value = StringUtils.FromBytes(reqParams, off);

            context.DevScanCodeContentReceived(_value);

            return new DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
