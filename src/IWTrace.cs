using System;
using System.Diagnostics;
using System.Reflection;

namespace MinoTia.Tracing
{
    /// <summary>
    /// IWTrace writes one line through System.Diagnostics.Trace on the entry and on the exit of a method
    /// </summary>
    public static class IWTrace
    {
        /// <summary>
        /// Is entry tracing on. Off until the caller turns it on.
        /// </summary>
        static bool isEntryEnabled = false;

        /// <summary>
        /// Is exit tracing on. Off until the caller turns it on.
        /// </summary>
        static bool isExitEnabled = false;

        /// <summary>
        /// Provide access to the entry tracing flag
        /// </summary>
        public static bool IsEntryEnabled
        {
            get { return IWTrace.isEntryEnabled; }
            set { IWTrace.isEntryEnabled = value; }
        }

        /// <summary>
        /// Provide access to the exit tracing flag
        /// </summary>
        public static bool IsExitEnabled
        {
            get { return IWTrace.isExitEnabled; }
            set { IWTrace.isExitEnabled = value; }
        }

        /// <summary>
        /// Trace the entry of a method with its start time
        /// </summary>
        public static void Entry(MethodBase method, DateTime start)
        {
            Trace.WriteLine(string.Format("Entry: {0}.{1} at {2:o}",
                method.DeclaringType.FullName, method.Name, start));
        }

        /// <summary>
        /// Trace the exit of a method with the time elapsed since its start
        /// </summary>
        public static void Exit(MethodBase method, DateTime end, DateTime start)
        {
            Trace.WriteLine(string.Format("Exit: {0}.{1} after {2} ms",
                method.DeclaringType.FullName, method.Name, (end - start).TotalMilliseconds));
        }
    }
}
