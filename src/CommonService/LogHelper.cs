using System;

namespace CommonService
{
    /// <summary>
    /// Writes timestamped log lines to standard error, so standard output stays free for the
    /// caller's own output.
    /// </summary>
    public class LogHelper
    {
        public static void Info(string msg, string extra)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " INFO " + msg + extra);
        }

        public static void InfoInterface(string title, string content)
        {
            Info(title + ":", content);
        }
    }
}
