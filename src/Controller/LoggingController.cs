/*
 * Sets up logging to a text file in a folder under the user's personal folder, filtered at debug
 * level. The constructor must run first because InitializeRemoteLogger reuses the file path it
 * computes. That method then replaces Factory with a composite of a new file logger and a remote
 * API logger filtered at error level.
 */
using System;
using Dial.Infrastructure.Logging;
using Dial.Infrastructure.Logging.Impl;
using Dial.Infrastructure.Logging.RemoteLogging;
using System.IO;
using System.Reflection;

namespace Dial.PlugIns.Standard.Offline.Controller
{
	public class LoggingController
	{
		public ILoggerFactory Factory;
		public ApiLoggerFactory ApiLoggerFactory { get; set; }
		private readonly string _logFile;

		public LoggingController()
		{
			// Any failure while creating the folder or the file factory is swallowed, so Factory
			// stays null.
			try
			{
				var documentsFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Northwind Lighting\\Logs");
				if (!Directory.Exists(documentsFolderPath))
				{
					Directory.CreateDirectory(documentsFolderPath);
				}
				_logFile = Path.Combine(documentsFolderPath, "StandardOfflineCatalogue.txt");
				var fileLoggerFactory = new SimpleTextLoggerFactory(_logFile);
				Factory = new LogLevelFilterFactory(fileLoggerFactory, LogLevel.Debug);
			}
			catch (Exception)
			{
			}
		}

		public void InitializeRemoteLogger(string manufacturerName, Guid setupGuid)
		{
			var fileLoggerFactory = new SimpleTextLoggerFactory(_logFile);
			var fileLoggingFilter = new LogLevelFilterFactory(fileLoggerFactory, LogLevel.Debug);
			ApiLoggerFactory = new ApiLoggerFactory(manufacturerName, "Standard Offline PlugIn", setupGuid, GetVersion());
			var remoteLoggingFilter = new LogLevelFilterFactory(ApiLoggerFactory, LogLevel.Error);
			// Code that kept the earlier Factory reference still writes only to the file; only
			// reads of Factory after this call reach the remote logger.
			Factory = new CompositeLoggerFactory(new System.Collections.Generic.List<ILoggerFactory> { fileLoggingFilter, remoteLoggingFilter });
		}

		private Version GetVersion()
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			return version;
		}
	}
}
