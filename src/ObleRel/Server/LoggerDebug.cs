/*
 * Writes debug messages through one logger at five levels, each prefixed with the calling type and
 * method name and indented with tabs by call stack depth.
 */
using System;
    using NLog;
    using System.Diagnostics;

namespace ObleRel.Server
{
    /// <summary>
    /// Classe pour debugger
    /// </summary>
    public static class LoggerDebug
    {
        static NLog.Logger _log = LogManager.GetLogger("MyDebug");

        public static void Trace(string log = null)
        {
            _log.Trace(Indent(log));
        }

        public static void Debug(string log = null)
        {
            _log.Debug(Indent(log));
        }

        public static void Info(string log = null)
        {
            _log.Info(Indent(log));
        }

        public static void Warn(string log = null)
        {
            _log.Warn(Indent(log));
        }

        public static void Error(string log = null)
        {
            _log.Error(Indent(log));
        }

        /// <summary>
        /// Frame 2 is the caller of Trace, Debug, Info, Warn or Error, since frame 0 is Indent and
        /// frame 1 is the level method. The depth is the line count of the stack trace minus two,
        /// so deeper calls get more tabs.
        /// </summary>
        public static string Indent(string log)
        {
            var environmentStackTrace = Environment.StackTrace;
            var separator = new[] { Environment.NewLine };
            var split = environmentStackTrace.Split(separator, StringSplitOptions.None);
            var indentPosition = split.Length;
            StackTrace trace = new StackTrace();
            StackFrame frame = trace.GetFrame(2);
            return "|" +  new string('\t', indentPosition - 2) + $"| {frame.GetMethod().DeclaringType.Name} | {frame.GetMethod().Name} | {log}";
        }
    }
}
