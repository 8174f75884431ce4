/*
 * Gives static code one shared logger for SysLog, whose Error method writes an exception together
 * with a message.
 */
using System;
using DorbeVex.Common.Logging;

namespace DorbeVex.Common
{
    public static class SysLog
    {
        private static readonly ILog log = LogManager.GetLog(typeof(SysLog));

        public static void Error(Exception ex, string message)
        {
            log.Error(ex, message);
        }
    }
}
