/*
 * Defines the log event under which the frame streamer wrapper writes its messages, created once
 * with a fixed identifier and name.
 */
using Logging = Zentevik.PmsMip.Private.Base.Utilities.Logging;

namespace Zentevik.PmsSpect.Private.Services.FrameStreamerWrapper
{
    public sealed class LogEvent : Logging.BaseLogEvent
    {
        internal const int OID = 700207;

        public LogEvent() { }

        internal static Logging.BaseLogEvent FrameStreamerWrapperEvent = new LogEvent().Init(OID, 0, "FrameStreamerWrapper");

    }
}
