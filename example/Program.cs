// Streams three frames to the service at the servlet URL given, then cancels a second stream.
using Zentevik.PmsNm.Interfaces.FrameStreamer;
using Zentevik.PmsSpect.Private.Services.FrameStreamerWrapper;

var frames = new[] { 1, 2, 3 }.Select(n => new FramePacket { FrameNumber = n, Data = new byte[] { (byte)n } }).ToArray();
// Run with the servlet URL as the first argument; without arguments this line throws
// IndexOutOfRangeException.
FrameStreamerWrapper.ServletUrl = args[0];
Console.WriteLine("Meta: " + FrameStreamerWrapper.SendFrameMetaPacket(new FrameMetaPacket { FrameCount = 3 }));
// frames[..2] holds frames 1 and 2, and frames[2..] holds only frame 3, sent as the last set.
Console.WriteLine("First set: " + FrameStreamerWrapper.SendFramePackets(frames[..2], false));
Console.WriteLine("Last set: " + FrameStreamerWrapper.SendFramePackets(frames[2..], true));
Console.WriteLine("Second meta: " + FrameStreamerWrapper.SendFrameMetaPacket(new FrameMetaPacket { FrameCount = 3 }));
Console.WriteLine("Cancel: " + FrameStreamerWrapper.SendCancellationRequest());
