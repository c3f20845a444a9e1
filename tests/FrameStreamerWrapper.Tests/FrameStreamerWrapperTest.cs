/*
 * Tests the static FrameStreamerWrapper against an in-process copy of the SOAP service. Serve
 * starts the service on a free loopback port, points the wrapper's ServletUrl at the address it
 * bound, and returns the service's FrameStreamer so a test can read what arrived. Every test first
 * calls Serve or sets ServletUrl, because the URL is static and otherwise keeps whatever the
 * previous test left. The last test aims at a port where nothing listens and counts the FATAL
 * lines written to standard error.
 */
using System.Net;
using System.Net.Sockets;
using FrameStreamerService;
using Xunit;
using Zentevik.PmsNm.Interfaces.FrameStreamer;
using Zentevik.PmsSpect.Private.Services.FrameStreamerWrapper;

namespace FrameStreamerWrapperTests
{
    // The wrapper is static: every test that changes its state stays in this class.
    public class FrameStreamerWrapperTest
    {
        private static readonly FrameMetaPacket meta = new FrameMetaPacket { FrameCount = 3 };

        private static FrameStreamer Serve()
        {
            // Port 0 lets the OS choose a free port. After Start, host.Urls reports the real bound
            // address, which the wrapper then uses.
            var host = Program.Start(new[] { "--urls", "http://127.0.0.1:0" });
            FrameStreamerWrapper.ServletUrl = host.Urls.First();
            // FrameStreamer is registered as a singleton, so this is the same instance the SOAP
            // endpoint calls. Its OpenStream and Frames show what the service received.
            return (FrameStreamer)host.Services.GetService(typeof(IFrameStreamer));
        }

        [Fact]
        public void ServletUrlPointsTheMetaPacketAtTheService()
        {
            var first = Serve();
            Assert.True(FrameStreamerWrapper.SendFrameMetaPacket(meta));
            // Repointing ServletUrl between calls must redirect the next packet. The first service
            // keeps FrameCount 3 and the second gets 5.
            var second = Serve();
            Assert.True(FrameStreamerWrapper.SendFrameMetaPacket(new FrameMetaPacket { FrameCount = 5 }));
            Assert.Equal(3, first.OpenStream.FrameCount);
            Assert.Equal(5, second.OpenStream.FrameCount);
        }

        [Fact]
        public void FramePacketsReachTheServiceInSets()
        {
            var service = Serve();
            FrameStreamerWrapper.SendFrameMetaPacket(meta);
            Assert.True(FrameStreamerWrapper.SendFramePackets(new[] { new FramePacket { Data = new byte[] { 1, 2 } } }, false));
            Assert.True(FrameStreamerWrapper.SendFramePackets(new[] { new FramePacket { Data = new byte[] { 3 } } }, true));
            // Frames is cleared only by the next meta packet, not by closing the stream. So after
            // sets {1,2} and {3}, the concatenated bytes are 1,2,3 in send order.
            Assert.Equal(new byte[] { 1, 2, 3 }, service.Frames.SelectMany(frame => frame.Data));
            Assert.True(FrameStreamerWrapper.SendFrameMetaPacket(meta));
        }

        [Fact]
        public void CancellationRequestDropsTheStream()
        {
            var service = Serve();
            FrameStreamerWrapper.SendFrameMetaPacket(meta);
            Assert.True(FrameStreamerWrapper.SendCancellationRequest());
            // The stub answers true only while a stream is open, and the cancellation sets
            // OpenStream back to null.
            Assert.Null(service.OpenStream);
        }

        [Fact]
        public void BadInputAnswersFalse()
        {
            Serve();
            Assert.False(FrameStreamerWrapper.SendFrameMetaPacket(null));
            Assert.False(FrameStreamerWrapper.SendFramePackets(null, true));
            // With an empty ServletUrl, calls that would otherwise be valid are expected to answer
            // false.
            FrameStreamerWrapper.ServletUrl = "";
            Assert.False(FrameStreamerWrapper.SendFrameMetaPacket(meta));
            Assert.False(FrameStreamerWrapper.SendFramePackets(new FramePacket[0], true));
        }

        [Fact]
        public void FailedCallIsLoggedAndAnswersFalse()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // The listener only reserves a free port number. Stopping it leaves that port with
            // nothing listening, so every call fails to connect.
            listener.Start();
            FrameStreamerWrapper.ServletUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var log = new StringWriter();
            // The LogUtil stub writes to standard error, so redirecting it here captures each log
            // line.
            Console.SetError(log);
            Assert.False(FrameStreamerWrapper.SendFrameMetaPacket(meta));
            Assert.False(FrameStreamerWrapper.SendFramePackets(new FramePacket[0], true));
            Assert.False(FrameStreamerWrapper.SendCancellationRequest());
            // Splitting on the marker gives occurrences plus one pieces. Three failed calls give 4
            // pieces, and 4 - 1 = 3.
            Assert.Equal(3, log.ToString().Split("FATAL 700207 FrameStreamerWrapper").Length - 1);
        }
    }
}
