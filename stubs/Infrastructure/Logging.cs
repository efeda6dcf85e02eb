// Stand-in for the infrastructure logging library (Dial.Infrastructure.Logging): loggers tagged with
// a type name, a log level, and the factories that hand them out.
using System;

namespace Dial.Infrastructure.Logging
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }

    public interface ILogger
    {
        /// <summary>Writes one entry; the exception may be null.</summary>
        void Log(LogLevel level, string message, Exception exception);
        void Debug(string message);
        void Warning(string message);
        void Error(string message);
        void Error(Exception exception, string message);
    }

    public interface ILoggerFactory
    {
        /// <summary>A logger whose entries are tagged with the full name of T.</summary>
        ILogger CreateForType<T>();

        /// <summary>A logger whose entries are tagged with the given name.</summary>
        ILogger Create(string name);
    }

    /// <summary>Implements the convenience methods on top of Log.</summary>
    public abstract class LoggerBase : ILogger
    {
        public abstract void Log(LogLevel level, string message, Exception exception);
        public void Debug(string message) => Log(LogLevel.Debug, message, null);
        public void Warning(string message) => Log(LogLevel.Warning, message, null);
        public void Error(string message) => Log(LogLevel.Error, message, null);
        public void Error(Exception exception, string message) => Log(LogLevel.Error, message, exception);
    }

    /// <summary>Implements CreateForType on top of Create.</summary>
    public abstract class LoggerFactoryBase : ILoggerFactory
    {
        public ILogger CreateForType<T>() => Create(typeof(T).FullName);
        public abstract ILogger Create(string name);
    }
}
