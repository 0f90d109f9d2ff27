/*
 * Reads an instrument-information frame into a DevInstInfo. When the type byte is 5, the text is
 * also parsed as the firmware version, setting FirmwareVersion, FirmwareVersionCode and
 * InternalVersionCode on the context; Consume uses these to pick parser versions. The handler then
 * raises DevInstInfoReceived and acknowledges with 0x01.
 */
using Pfm680Driver.DevData;
using System;
using System.Text;

namespace Pfm680Driver.DevDataHandler
{
    /// <summary>
    /// 仪器信息数据处理器
    /// 0x01
    /// 收到扩展仪器信息
    /// 回复仪器信息查询成功
    /// </summary>
    internal class InstInfoHandler : BaseDevDataHandler
    {
        private DevInstInfo _value;
        public InstInfoHandler() : base(Data.DataFrame.CMD_UPLOAD_INST_INFO)
        {

        }

        public override Data.DataFrame Handle(Data.DataFrame frame, Pfm680Context context)
        {
            if (frame.ParamsLength >= 2)//数据域至少有2字节，第一字节是仪器信息类型，剩下若干字节是UTF-8的编码的仪器信息
            {
                byte[] body = frame.Params;
                DevInstInfo instInfo = new DevInstInfo();
                instInfo.Type = body[0];
                // The text runs from byte 1 up to but not including the final byte, so a 2-byte
                // body yields an empty string.
                instInfo.Information = ASCIIEncoding.ASCII.GetString(body, 1, body.Length - 2);

                _value = instInfo;
            }

            // Consume makes a new handler for each frame, so when the body has fewer than 2 bytes,
            // _value stays null and no event is raised.
            if (_value != null)
            {
                switch (_value.Type)
                {
                    case 5:
                        {
                            string[] versions = _value.Information.Substring(1).Split('.');//V1.0.0

                            //internal version code: 0-release
                            context.FirmwareVersion = _value.Information;
                            context.FirmwareVersionCode = int.Parse(versions[0]) * 1000
                                    + int.Parse(versions[1]) * 10
                                    + int.Parse(versions[2]);

                            if(versions.Length>=4)
                            {
                                context.InternalVersionCode = context.FirmwareVersionCode * 100 + int.Parse(versions[3]);
                            }
                            else
                            {
                                context.InternalVersionCode = context.FirmwareVersionCode * 100 + 0;
                            }
                            break;
                        }

                }

                context.DevInstInfoReceived(_value);
            }



            return new Data.DataFrame(_cmd, new byte[] { 0x01 });
        }
    }
}
