// Stand-in for the catalogue update detection library (Dial.Catalogues.UpdateDetection): compares the
// update indexes published on the update server with the installed catalogue.
// Index format of this stand-in (plain text, first line counts):
//   database update index:  the timestamp of the newest database, a whole number, e.g. "20240115093000"
//   catalogue update index: the newest catalogue program version, e.g. "1.2.0.0"
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Dial.Infrastructure.Logging;

namespace Dial.Catalogues.UpdateDetection
{
    /// <summary>Reads the metadata of the installed database.</summary>
    public interface IDatabaseMetadataReader
    {
        long GetTimestamp();
    }

    public interface IUpdateDetector
    {
        /// <summary>
        /// Raised by CheckForDatabaseUpdate: true when an update is available, false when not, null
        /// when the detector cannot check for updates at all.
        /// </summary>
        event Action<bool?> IsUpdateAvailable;

        /// <summary>Checks synchronously and raises IsUpdateAvailable once.</summary>
        void CheckForDatabaseUpdate();
    }

    /// <summary>
    /// Reports an update when the database index holds a newer timestamp than the installed database,
    /// or the catalogue index a newer version than the running program. An index that cannot be read
    /// counts as no update.
    /// </summary>
    public class UriBasedUpdateDetector : IUpdateDetector
    {
        /// <summary>Time allowed for each index download, in milliseconds.</summary>
        private const int TimeoutMilliseconds = 5000;

        private readonly string _databaseUpdateIndexUrl;
        private readonly string _catalogueUpdateIndexUrl;
        private readonly IDatabaseMetadataReader _reader;
        private readonly string _productVersion;
        private readonly ILogger _logger;

        public event Action<bool?> IsUpdateAvailable;

        public UriBasedUpdateDetector(string databaseUpdateIndexUrl, string catalogueUpdateIndexUrl, IDatabaseMetadataReader reader, string productVersion, ILogger logger)
        {
            _databaseUpdateIndexUrl = databaseUpdateIndexUrl;
            _catalogueUpdateIndexUrl = catalogueUpdateIndexUrl;
            _reader = reader;
            _productVersion = productVersion;
            _logger = logger;
        }

        public void CheckForDatabaseUpdate()
        {
            if (string.IsNullOrWhiteSpace(_databaseUpdateIndexUrl) && string.IsNullOrWhiteSpace(_catalogueUpdateIndexUrl))
            {
                IsUpdateAvailable?.Invoke(null);
                return;
            }

            IsUpdateAvailable?.Invoke(IsDatabaseUpdateAvailable() || IsCatalogueUpdateAvailable());
        }

        private bool IsDatabaseUpdateAvailable()
        {
            var index = ReadIndex(_databaseUpdateIndexUrl);
            if (index == null)
            {
                return false;
            }

            try
            {
                long published = long.Parse(index, NumberStyles.Integer, CultureInfo.InvariantCulture);
                long installed = _reader.GetTimestamp();
                _logger?.Debug($"Database timestamp {installed}, published {published} ({_databaseUpdateIndexUrl})");
                return published > installed;
            }
            catch (Exception exception)
            {
                _logger?.Error(exception, "Can't compare the database timestamp with " + _databaseUpdateIndexUrl);
                return false;
            }
        }

        private bool IsCatalogueUpdateAvailable()
        {
            var index = ReadIndex(_catalogueUpdateIndexUrl);
            if (index == null)
            {
                return false;
            }

            try
            {
                var published = ParseVersion(index);
                var running = ParseVersion(_productVersion);
                _logger?.Debug($"Program version {running}, published {published} ({_catalogueUpdateIndexUrl})");
                return published > running;
            }
            catch (Exception exception)
            {
                _logger?.Error(exception, "Can't compare the program version with " + _catalogueUpdateIndexUrl);
                return false;
            }
        }

        /// <summary>
        /// Parses the leading numeric part with missing parts as 0, so "1.2+abc" and "1.2.0.0" both
        /// give 1.2.0.0.
        /// </summary>
        private static Version ParseVersion(string text)
        {
            var parts = new string(text.Trim().TakeWhile(c => char.IsDigit(c) || c == '.').ToArray())
                .Split('.').Select(p => int.Parse(p, CultureInfo.InvariantCulture)).Concat(new[] { 0, 0, 0 }).ToArray();
            return new Version(parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>The first non-blank line of the index, trimmed; null when it cannot be read.</summary>
        private string ReadIndex(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            try
            {
                var request = WebRequest.Create(url);
                request.Timeout = TimeoutMilliseconds;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            return line.Trim();
                        }
                    }
                }
                _logger?.Debug("Update index is empty: " + url);
            }
            catch (Exception exception)
            {
                _logger?.Debug("Update index not reachable: " + url + " (" + exception.Message + ")");
            }
            return null;
        }
    }

    /// <summary>
    /// Runs its detectors one after the other and raises true as soon as one of them reports an
    /// update, false when at least one reported false and none true, and null otherwise.
    /// </summary>
    public class CompositeUpdateDetector : IUpdateDetector
    {
        private readonly List<IUpdateDetector> _detectors;

        public event Action<bool?> IsUpdateAvailable;

        public CompositeUpdateDetector(List<IUpdateDetector> detectors)
        {
            _detectors = detectors;
        }

        public void CheckForDatabaseUpdate()
        {
            bool? result = null;
            foreach (var detector in _detectors)
            {
                bool? detected = null;
                Action<bool?> handler = value => detected = value;
                detector.IsUpdateAvailable += handler;
                try
                {
                    detector.CheckForDatabaseUpdate();
                }
                finally
                {
                    detector.IsUpdateAvailable -= handler;
                }

                if (detected == true)
                {
                    result = true;
                    break;
                }
                if (detected == false)
                {
                    result = false;
                }
            }

            IsUpdateAvailable?.Invoke(result);
        }
    }
}
