using System.Net;
using System.Net.Sockets;
using Xunit;
using Zentevik.PmsNm.Interfaces.FrameStreamer;
using Zentevik.PmsSpect.Private.Services.FrameStreamerWrapper;

namespace FrameStreamerWrapperTests
{
    // The wrapper is static: every test that changes its state stays in this class.
    public class FrameStreamerWrapperTest
    {
        private static readonly FrameMetaPacket meta = new FrameMetaPacket { FrameCount = 3 };

        [Fact]
        public void BadInputAnswersFalse()
        {
            FrameStreamerWrapper.ServletUrl = "";
            Assert.False(FrameStreamerWrapper.SendFrameMetaPacket(meta));
            Assert.False(FrameStreamerWrapper.SendFramePackets(new FramePacket[0], true));
            Assert.False(FrameStreamerWrapper.SendFrameMetaPacket(null));
            Assert.False(FrameStreamerWrapper.SendFramePackets(null, true));
        }

        [Fact]
        public void FailedCallIsLoggedAndAnswersFalse()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            FrameStreamerWrapper.ServletUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var log = new StringWriter();
            Console.SetError(log);
            Assert.False(FrameStreamerWrapper.SendFrameMetaPacket(meta));
            Assert.False(FrameStreamerWrapper.SendFramePackets(new FramePacket[0], true));
            Assert.False(FrameStreamerWrapper.SendCancellationRequest());
            Assert.Equal(3, log.ToString().Split("FATAL 700207 FrameStreamerWrapper").Length - 1);
        }
    }
}
