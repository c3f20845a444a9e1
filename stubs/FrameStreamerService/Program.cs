// Stands in for the processing service's FrameStreamerService: takes frame streams over SOAP/HTTP.
using SoapCore;
using Zentevik.PmsNm.Interfaces.FrameStreamer;

namespace FrameStreamerService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args).WaitForShutdown();
        }

        public static WebApplication Start(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<IFrameStreamer, FrameStreamer>();
            var app = builder.Build();
            app.UseSoapEndpoint<IFrameStreamer>("/FrameStreamerService", new SoapEncoderOptions());
            app.Start();
            return app;
        }
    }

    public class FrameStreamer : IFrameStreamer
    {
        public FrameMetaPacket OpenStream { get; private set; }

        public List<FramePacket> Frames { get; private set; } = new List<FramePacket>();

        public bool SendFrameMetaPacket(FrameMetaPacket metaPacket)
        {
            OpenStream = metaPacket;
            Frames = new List<FramePacket>();
            return true;
        }

        public bool SendFramePackets(FramePacket[] framePackets, bool isLastSetOfPackets)
        {
            if (OpenStream == null)
            {
                return false;
            }
            Frames.AddRange(framePackets);
            if (isLastSetOfPackets)
            {
                Console.WriteLine("Stream closed: {0} frames announced, {1} frames and {2} bytes received.",
                    OpenStream.FrameCount, Frames.Count, Frames.Sum(frame => frame.Data.Length));
                OpenStream = null;
            }
            return true;
        }

        public bool SendCancellationRequest()
        {
            if (OpenStream == null)
            {
                return false;
            }
            Console.WriteLine("Stream cancelled after {1} of {0} frames.", OpenStream.FrameCount, Frames.Count);
            OpenStream = null;
            return true;
        }
    }
}
