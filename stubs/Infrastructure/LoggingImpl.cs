// Stand-in for the infrastructure logging library's implementations (Dial.Infrastructure.Logging.Impl):
// a text file logger, a level filter and a factory that fans out to several factories.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Dial.Infrastructure.Logging.Impl
{
    /// <summary>
    /// Appends one line per entry to a text file: timestamp, level, name and message, followed by
    /// the exception when there is one. The folder is created when missing.
    /// </summary>
    public class SimpleTextLoggerFactory : LoggerFactoryBase
    {
        /// <summary>Shared by all instances, since several factories may write to the same file.</summary>
        private static readonly object FileLock = new object();
        private readonly string _file;

        public SimpleTextLoggerFactory(string file)
        {
            _file = file;
        }

        public override ILogger Create(string name) => new TextLogger(this, name);

        private void Write(LogLevel level, string name, string message, Exception exception)
        {
            var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}{4}",
                DateTime.Now, level, name, message, Environment.NewLine);
            if (exception != null)
            {
                line += exception + Environment.NewLine;
            }

            lock (FileLock)
            {
                try
                {
                    var folder = Path.GetDirectoryName(_file);
                    if (!string.IsNullOrEmpty(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    File.AppendAllText(_file, line);
                }
                catch (IOException)
                {
                    // A log file that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private class TextLogger : LoggerBase
        {
            private readonly SimpleTextLoggerFactory _factory;
            private readonly string _name;

            public TextLogger(SimpleTextLoggerFactory factory, string name)
            {
                _factory = factory;
                _name = name;
            }

            public override void Log(LogLevel level, string message, Exception exception)
            {
                _factory.Write(level, _name, message, exception);
            }
        }
    }

    /// <summary>Passes on only the entries at or above the minimum level.</summary>
    public class LogLevelFilterFactory : LoggerFactoryBase
    {
        private readonly ILoggerFactory _inner;
        private readonly LogLevel _minimumLevel;

        public LogLevelFilterFactory(ILoggerFactory inner, LogLevel minimumLevel)
        {
            _inner = inner;
            _minimumLevel = minimumLevel;
        }

        public override ILogger Create(string name) => new FilterLogger(_inner.Create(name), _minimumLevel);

        private class FilterLogger : LoggerBase
        {
            private readonly ILogger _inner;
            private readonly LogLevel _minimumLevel;

            public FilterLogger(ILogger inner, LogLevel minimumLevel)
            {
                _inner = inner;
                _minimumLevel = minimumLevel;
            }

            public override void Log(LogLevel level, string message, Exception exception)
            {
                if (level >= _minimumLevel)
                {
                    _inner.Log(level, message, exception);
                }
            }
        }
    }

    /// <summary>Hands every entry to a logger of each of the given factories, in list order.</summary>
    public class CompositeLoggerFactory : LoggerFactoryBase
    {
        private readonly List<ILoggerFactory> _factories;

        public CompositeLoggerFactory(List<ILoggerFactory> factories)
        {
            _factories = factories;
        }

        public override ILogger Create(string name) => new CompositeLogger(_factories.Select(f => f.Create(name)).ToList());

        private class CompositeLogger : LoggerBase
        {
            private readonly List<ILogger> _loggers;

            public CompositeLogger(List<ILogger> loggers)
            {
                _loggers = loggers;
            }

            public override void Log(LogLevel level, string message, Exception exception)
            {
                foreach (var logger in _loggers)
                {
                    logger.Log(level, message, exception);
                }
            }
        }
    }
}
