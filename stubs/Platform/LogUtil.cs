// Stands in for the platform's LogUtil: writes each message as one line to standard error.
using Zentevik.PmsMip.Private.Base.Utilities.Logging;

namespace Zentevik.PmsNm.Generic.Utilities
{
    public static class LogUtil
    {
        public static void LogInfo(BaseLogEvent logEvent, string message)
        {
            Write("INFO", logEvent, message);
        }

        public static void LogFatalError(BaseLogEvent logEvent, string message)
        {
            Write("FATAL", logEvent, message);
        }

        private static void Write(string level, BaseLogEvent logEvent, string message)
        {
            Console.Error.WriteLine(level + " " + logEvent.Oid + " " + logEvent.Name + ": " + message);
        }
    }
}
