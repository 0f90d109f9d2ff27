/*
 * Drives the ESP module commands without a serial port. ModuleOutput writes the module's replies
 * into ComController's read buffer and runs its line extraction at once, so each Run call sees the
 * reply that was fed just before it.
 */
using System.Reflection;
using System.Text;
using EspController;
using Xunit;

namespace Devices.Tests
{
    public class EspTests
    {
        /// <summary>Stands for the serial link: puts the module's bytes in the read buffer as the reader thread would.</summary>
        class ModuleOutput : ComController
        {
            public void Feed(string text)
            {
                // New bytes go after those already buffered, and DoExtractData is called through
                // reflection because it is not public.
                readBufferCount += Encoding.UTF8.GetBytes(text, 0, text.Length, readBuffer, readBufferCount);
                typeof(ComController).GetMethod("DoExtractData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            }
        }

        [Fact]
        public void TcpSendWaitsForPromptThenSendOk()
        {
            var module = new ModuleOutput();
            var device = new EspDevice { comController = module };
            EspSendTcpDataArgs result = null;
            var command = new EspCmdSendTcp(device, 1, new byte[] { 1, 2, 3 }, 0, 3) { Callback = new CmdCallbackHandler<EspSendTcpDataArgs>((s, a) => result = a) };
            command.OnCreate();

            // Run returns a larger value as each stage completes: first the echo and OK, then the
            // "> " prompt, then SEND OK, which brings it to 100 and fires the callback.
            Assert.Equal(20, command.Run());
            module.Feed("AT+CIPSEND=1,3\r\r\n\r\nOK\r\n");
            Assert.Equal(40, command.Run());
            module.Feed("> ");
            Assert.Equal(60, command.Run());
            module.Feed("\r\nRecv 3 bytes\r\n\r\nSEND OK\r\n");
            Assert.Equal(100, command.Run());
            command.OnDestroy();

            Assert.True(result.IsOk);
            Assert.Equal(1, result.ConnectionId);
            Assert.Equal(3, result.Length);
        }

        [Fact]
        public void FullBufferWithoutNewlineIsTakenAsOneLine()
        {
            var module = new ModuleOutput();
            var lines = new System.Collections.Generic.List<string>();
            module.DataReceived = (s, line, data) => lines.Add(line);
            module.Feed(new string('x', 4096));
            module.Feed("OK\r\n");
            // 4096 bytes with no line break come out as one line, and the OK line that follows is
            // delivered separately.
            Assert.Equal(new[] { new string('x', 4096), "OK\r\n" }, lines);
        }
    }
}
