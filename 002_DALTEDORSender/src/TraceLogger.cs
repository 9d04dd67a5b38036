/*
 * Provides one logger usable both as a TraceSource and through Microsoft.Extensions.Logging. The
 * Debug, Info, Warn and Error overloads map to the Verbose, Information, Warning and Error trace
 * event types and use id 0 when none is given. Exception overloads pass through RenderException
 * before TraceSource.TraceEvent is called. Log maps LogLevel the same way, and because IsEnabled
 * always answers true, level filtering is left to the TraceSource's switch and listeners.
 */
using System;
using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace DALTEDOR.Sender
{
    public class TraceLogger : TraceSource, ILogger
    {
        private const string Newline = "\r\n";

        /// <summary>
        /// The name selects which configured TraceSource switch and listeners apply to this logger.
        /// </summary>
        public TraceLogger(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Debug always writes at Verbose, so its output appears only when the source's switch lets
        /// Verbose events through.
        /// </summary>
        public void Debug(string message)
        {
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        /// <summary>
        /// A call with a string and an Exception binds here rather than to the params overload,
        /// because the normal form wins over the expanded form in overload resolution.
        /// </summary>
        public void Debug(string message, Exception exception)
        {
            TraceEvent(TraceEventType.Verbose, 0, RenderException(message, exception));
        }

        /// <summary>
        /// The args are substituted into format by TraceSource's formatting, in the same way as
        /// string.Format.
        /// </summary>
        public void Debug(string format, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, 0, format, args);
        }

        public void Debug(string format, Exception exception, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, 0, RenderException(format, exception), args);
        }

        /// <summary>
        /// Info, Warn and Error calls without an id forward to the id overloads with id 0, so each
        /// level's event type is set in one place.
        /// </summary>
        public void Info(string message)
        {
            Info(0, message);
        }

        public void Info(string format, params object[] args)
        {
            Info(0, format, args);
        }

        public void Info(string message, Exception exception)
        {
            Info(0, message, exception);
        }

        public void Info(string format, Exception exception, params object[] args)
        {
            Info(0, format, exception, args);
        }

        public void Info(int id, string message)
        {
            TraceEvent(TraceEventType.Information, id, message);
        }

        public void Info(int id, string format, params object[] args)
        {
            TraceEvent(TraceEventType.Information, id, format, args);
        }

        public void Info(int id, string message, Exception exception)
        {
            TraceEvent(TraceEventType.Information, id, RenderException(message, exception));
        }

        public void Info(int id, string format, Exception exception, params object[] args)
        {
            TraceEvent(TraceEventType.Information, id, RenderException(format, exception), args);
        }

        public void Warn(string message)
        {
            Warn(0, message);
        }

        public void Warn(string format, params object[] args)
        {
            Warn(0, format, args);
        }

        public void Warn(string message, Exception exception)
        {
            Warn(0, message, exception);
        }

        public void Warn(string format, Exception exception, params object[] args)
        {
            Warn(0, format, exception, args);
        }

        public void Warn(int id, string message)
        {
            TraceEvent(TraceEventType.Warning, id, message);
        }

        public void Warn(int id, string format, params object[] args)
        {
            TraceEvent(TraceEventType.Warning, id, format, args);
        }

        public void Warn(int id, string message, Exception exception)
        {
            TraceEvent(TraceEventType.Warning, id, RenderException(message, exception));
        }

        public void Warn(int id, string format, Exception exception, params object[] args)
        {
            TraceEvent(TraceEventType.Warning, id, RenderException(format, exception), args);
        }

        public void Error(string message)
        {
            Error(0, message);
        }

        public void Error(string format, params object[] args)
        {
            Error(0, format, args);
        }

        public void Error(string message, Exception exception)
        {
            Error(0, message, exception);
        }

        public void Error(string format, Exception exception, params object[] args)
        {
            Error(0, format, exception, args);
        }

        public void Error(int id, string message)
        {
            TraceEvent(TraceEventType.Error, id, message);
        }

        public void Error(int id, string format, params object[] args)
        {
            TraceEvent(TraceEventType.Error, id, format, args);
        }

        public void Error(int id, string message, Exception exception)
        {
            TraceEvent(TraceEventType.Error, id, RenderException(message, exception));
        }

        public void Error(int id, string format, Exception exception, params object[] args)
        {
            TraceEvent(TraceEventType.Error, id, RenderException(format, exception), args);
        }

        /// <summary>
        /// A null exception leaves the message unchanged. Otherwise a CRLF and the exception's
        /// ToString (type, message and stack trace) are appended, so "Send failed" becomes "Send
        /// failed\r\nSystem.IO.IOException: ...".
        /// </summary>
        private static string RenderException(string message, Exception exception)
        {
            return message + (exception == null ? string.Empty : Newline + exception);
        }

        /// <summary>
        /// The eventId is ignored and every entry is traced with id 0, and the formatter's text
        /// also gets the exception appended. Trace and Debug both map to Verbose, None writes
        /// nothing, and any other value falls through the switch without output.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            switch (logLevel)
            {
                case LogLevel.Trace:
                    TraceEvent(TraceEventType.Verbose, 0, RenderException(formatter(state, exception), exception));
                    break;
                case LogLevel.Debug:
                    TraceEvent(TraceEventType.Verbose, 0, RenderException(formatter(state, exception), exception));
                    break;
                case LogLevel.Information:
                    TraceEvent(TraceEventType.Information, 0, RenderException(formatter(state, exception), exception));
                    break;
                case LogLevel.Warning:
                    TraceEvent(TraceEventType.Warning, 0, RenderException(formatter(state, exception), exception));
                    break;
                case LogLevel.Error:
                    TraceEvent(TraceEventType.Error, 0, RenderException(formatter(state, exception), exception));
                    break;
                case LogLevel.Critical:
                    TraceEvent(TraceEventType.Critical, 0, RenderException(formatter(state, exception), exception));
                    break;
                case LogLevel.None:
                    break;
            }
        }

        /// <summary>
        /// Always true, so callers never skip building messages, and filtering happens in
        /// TraceSource at trace time.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel)
        {
            return true;
        }

        /// <summary>
        /// Scopes are not tracked; every call returns the same shared no-op instance.
        /// </summary>
        public IDisposable BeginScope<TState>(TState state)
        {
            return NullScope.Instance;
        }
    }

    /// <summary>
    /// A stateless IDisposable whose private constructor ensures only the single Instance exists.
    /// </summary>
    internal class NullScope : IDisposable
    {
        private NullScope()
        {
        }

        public static NullScope Instance { get; } = new NullScope();

        public void Dispose()
        {
        }
    }
}
