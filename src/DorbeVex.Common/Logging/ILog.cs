/*
 * Declares the logging calls: formatted info and debug lines, and errors from a message, an
 * exception, or both.
 */
using System;

namespace DorbeVex.Common.Logging
{
    public interface ILog
    {
        bool IsDebugEnabled { get; }

        void Info(string format, params object[] args);

        void Debug(string format, params object[] args);

        void Error(string message);

        void Error(Exception ex);

        void Error(Exception ex, string format, params object[] args);
    }
}
