/*
 * Wraps one named logger and prefixes each message with tabs matching the current call-stack
 * depth, followed by the calling type and method, so nested calls show as an indented trace.
 */
using NLog;
using System;
using System.Diagnostics;
using System.Reflection;

namespace ObleRel.Client
{
    public static class LoggerDebug
    {
        static Logger _log = LogManager.GetLogger("MyDebug");

        public static void Trace(String log = null)
        {
            _log.Trace(Indent(log));
        }
        public static void Debug(String log = null)
        {
            _log.Debug(Indent(log));
        }
        public static void Info(String log = null)
        {
            _log.Info(Indent(log));
        }
        public static void Warn(String log = null)
        {
            _log.Warn(Indent(log));
        }
        public static void Error(String log = null)
        {
            _log.Error(Indent(log));
        }

        public static String Indent(String log)
        {
            var strace = Environment.StackTrace;
            var lines = strace.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);

            var nbline = lines.Length;

            StackTrace st = new StackTrace();
            // Frame 0 is Indent and frame 1 is the level method, so frame 2 is the code that
            // called Trace, Debug and the others. Calling Indent directly shifts this by one frame
            // and names the caller's caller.
            StackFrame sf = st.GetFrame(2);
            
            // For a stack trace of 7 lines, the prefix is a bar, 5 tabs and another bar.
            return '|' + new string('\t', nbline - 2) + "| " + sf.GetMethod().DeclaringType.Name + " | " + sf.GetMethod().Name + " | " + log;
        }
    }
}
