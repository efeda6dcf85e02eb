// Stand-in for the remote logging client (Dial.Infrastructure.Logging.RemoteLogging), which sends log
// entries to the vendor's logging service. This is a PLAIN stand-in: there is no service and nothing
// goes over the network; each entry is written to System.Diagnostics.Trace together with the sender
// details the service would have received.
using System;
using System.Diagnostics;

namespace Dial.Infrastructure.Logging.RemoteLogging
{
    public class ApiLoggerFactory : LoggerFactoryBase
    {
        private readonly string _sender;

        public ApiLoggerFactory(string manufacturer, string tool, Guid setupGuid, Version version)
        {
            _sender = $"{manufacturer} / {tool} {version} / {setupGuid}";
        }

        public override ILogger Create(string name) => new ApiLogger(_sender, name);

        private class ApiLogger : LoggerBase
        {
            private readonly string _sender;
            private readonly string _name;

            public ApiLogger(string sender, string name)
            {
                _sender = sender;
                _name = name;
            }

            public override void Log(LogLevel level, string message, Exception exception)
            {
                Trace.WriteLine($"Remote log (not sent) from {_sender}: [{level}] {_name}: {message}"
                                + (exception != null ? Environment.NewLine + exception : ""));
            }
        }
    }
}
