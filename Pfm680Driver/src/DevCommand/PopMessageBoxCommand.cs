/*
 * Builds a message-box frame whose parameters are the text encoded by StringUtils.ToBytes followed
 * by one zero byte. The block is therefore always one byte longer than the encoded text.
 */
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;
using Pfm680Driver.DevDataHandler;

namespace Pfm680Driver.DevCommand
{
    internal class PopMessageBoxCommand : DataFrame
    {
        public PopMessageBoxCommand(string message)
            : base (CMD_POP_MESSAGE_BOX, null)
        {
            byte[] msgBytes = StringUtils.ToBytes(message);
            byte[] bytes = new byte[msgBytes.Length + 1];
            Array.Copy(msgBytes, 0, bytes, 0, msgBytes.Length);
            bytes[msgBytes.Length] = 0;
            Params = bytes;
        }
    }
}
