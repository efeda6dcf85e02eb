using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Dial.Catalogues.Updater.Xml;
using Dial.Catalogues.UpdateDetection;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Structure;
using Application = System.Windows.Forms.Application;
using File = System.IO.File;
using MessageBox = System.Windows.MessageBox;

namespace Dial.PlugIns.Standard.Offline.Updater
{
    /// <summary>
    /// Provides the method for checking for updates and starting the Updater.
    /// </summary>
    public class PlugInUpdater
    {
        #region Private Fields

        /// <summary>
        /// Logger for this class, created using the <see cref="Infrastructure.Logging"/> Module
        /// </summary>
        private readonly Infrastructure.Logging.ILogger _logger;

        /// <summary>
        /// Access object for the database
        /// </summary>
        private readonly DatabaseAccess _databaseAccess;

        /// <summary>
        /// URl for the null database update index
        /// </summary>
        private readonly string _nullDatabaseUpdateIndexUri = "http://www.catalogue-updates.example/shared/NullDatabaseUpdateIndex.bin";

        /// <summary>
        /// Path for the catalogue updater
        /// </summary>
        private readonly string _CatalogueUpdaterPath = Path.Combine(Application.StartupPath, "Updater", "CatalogueUpdater.exe");

        /// <summary>
        /// Name of the current manufacuturer (taken from the database name)
        /// </summary>
        private readonly string _manufacturerOpkName;

        /// <summary>
        /// Path for the database(s)
        /// </summary>
        private readonly List<SearchTableLocationInformation> _searchTablePaths;

        /// <summary>
        /// Indicates, if for the current runtime an update notification has been already displayed
        /// </summary>
        private bool _updateNotificationDisplayed;
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInUpdater" /> class.
        /// </summary>
        /// <param name="loggingController">The logging controller.</param>
        /// <param name="databaseAccess">The database access.</param>
        /// <param name="searchTablePaths">The search table paths.</param>
        /// <param name="manufacturerOpkName">Name of the manufacturer opk.</param>
        public PlugInUpdater(LoggingController loggingController, DatabaseAccess databaseAccess, List<SearchTableLocationInformation> searchTablePaths, string manufacturerOpkName)
        {
            _logger = loggingController.Factory.CreateForType<PlugInUpdater>();
            _databaseAccess = databaseAccess;
            _searchTablePaths = searchTablePaths;
            _manufacturerOpkName = manufacturerOpkName;
            // The check starts in the constructor. Detection itself runs in a task, so
            // construction does not wait for the network.
            CheckForUpdates();
        }

        /// <summary>
        /// Checks for updates.
        /// </summary>
        private void CheckForUpdates()
        {
            try
            {
                // The same URL is built again in UpdateAll, and both must stay identical.
                var catalogueUpdateIndex = "http://www.catalogue-updates.example/" + _manufacturerOpkName + "/CatalogueUpdateInformation.bin";
                // There is one detector per search table location, each comparing against the
                // timestamp of the Catalogue.dxb next to that search table.
                var updateDetectors = new List<IUpdateDetector>(_searchTablePaths.Select(x=>GetUriBasedUpdateDetector(x, catalogueUpdateIndex)).ToList());
                
                //the last detector will only register changes in the CatalogueUpdateIndex (= changes in the mother database). To register that case, we add a DatabaseUpdateDetector that does not consider changes in its database. This way, a change is only found if CatalogueUpdateInformation.bin changes.
                var databaseUpdateDetector = new UriBasedUpdateDetector(_nullDatabaseUpdateIndexUri, //does not exist
                                                                        catalogueUpdateIndex,   //does exist
                                                                        new NullMetadataReader(),  //= will always show same (never changing = 0) database timestamp
                                                                        Application.ProductVersion, 
                                                                        _logger);
                updateDetectors.Add(databaseUpdateDetector);

                var compositeUpdateDetector = new CompositeUpdateDetector(updateDetectors);

                // The handler is attached before the task starts, so no result can be raised
                // without a listener.
                compositeUpdateDetector.IsUpdateAvailable += this.OnUpdateAvailable;
                // This catch only covers building the detectors. Exceptions thrown inside the
                // started task do not reach it.
                Task.Factory.StartNew(compositeUpdateDetector.CheckForDatabaseUpdate);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "CheckForUpdates failed");
            }
        }

        private UriBasedUpdateDetector GetUriBasedUpdateDetector(SearchTableLocationInformation searchTableLocationInformation, string catalogueUpdateIndex)
        {
            var dba = new DBA(Path.Combine(Path.GetDirectoryName(searchTableLocationInformation.SearchTablePath), "Catalogue.dxb"));
            // This opens the connection that DbaMetadataReader closes after reading the timestamp.
            dba.OpenDBConnection();;
            return new UriBasedUpdateDetector(GetCatalogueDatabaseUpdateIndexUrl(searchTableLocationInformation.DatabaseInternalName),
                                                catalogueUpdateIndex,
                                                new DbaMetadataReader(dba),
                                                Application.ProductVersion,
                                                _logger);
        }

        /// <summary>
        /// Gets the catalogue database update index URL for the current database.
        /// </summary>
        /// <param name="label">The label of the current database</param>
        /// <returns></returns>
        private string GetCatalogueDatabaseUpdateIndexUrl(string label)
        {
            // An empty or whitespace label leaves out the label segment. Example: manufacturer
            // "Acme" with label "EU" gives ".../Acme/EU/CatalogueDatabaseUpdateIndex.bin", and
            // with no label gives ".../Acme/CatalogueDatabaseUpdateIndex.bin".
            if (string.IsNullOrWhiteSpace(label))
            {
                return "http://www.catalogue-updates.example/" + _manufacturerOpkName + "/CatalogueDatabaseUpdateIndex.bin";
            }

            return "http://www.catalogue-updates.example/" + _manufacturerOpkName + "/" + label + "/CatalogueDatabaseUpdateIndex.bin";
        }

        /// <summary>
        /// Called when the update process has been finished (= database does has been completely loaded).
        /// </summary>
        /// <param name="updateAvailable">False, if no update is aviable, True if there is an update availble and null if the plug-in does not support updates</param>
        private void OnUpdateAvailable(bool? updateAvailable)
        {
            // Several detectors may report, but the user is asked at most once per runtime.
            if (this._updateNotificationDisplayed)
            {
                return;
            }

            // Both false and null (updates not supported) are ignored.
            if (updateAvailable == true)
            {
                // The flag is set before the dialog opens, so reports arriving while it is open
                // are ignored.
                this._updateNotificationDisplayed = true;
                this.SuggestUpdate();
            }
        }

        /// <summary>
        /// Informs the user about the aviable update.
        /// </summary>
        private void SuggestUpdate()
        {
            string message = PlugInComponents.Translations.Translations.UpdateAvailable;
            string title = PlugInComponents.Translations.Translations.OneOrMoreUpdatesAvailable;
            MessageBoxButton buttons = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Question;

            MessageBoxResult result = MessageBox.Show(message, title, buttons, icon);

            if (result == MessageBoxResult.Yes)
            {
                this.UpdateAll();
            }
        }

        /// <summary>
        /// Starts the updater.
        /// </summary>
        public void UpdateAll()
        {
            // The first entry is the program's own path, which the updater starts separately.
            string[] commandLineArgumentsWithoutUpdate = Environment.GetCommandLineArgs().Skip(1).ToArray();
            // Each argument is quoted and joined with spaces, so arguments with spaces survive.
            // Example: [a b, c] becomes "a b" "c". No arguments give an empty string.
            string aggregatedCommandLineArguments = commandLineArgumentsWithoutUpdate.Any()
                ? commandLineArgumentsWithoutUpdate.Select(x => "\"" + x + "\"").Aggregate((cur, nxt) => cur + " " + nxt)
                : string.Empty;
            var catalogueUpdateIndex = "http://www.catalogue-updates.example/" + _manufacturerOpkName + "/CatalogueUpdateInformation.bin";

            // GetDirectoryName returns null for a root path, and the search table path itself is
            // used in that case.
            var databaseUpdateInformations = _searchTablePaths.Select(x => new DatabaseUpdateInformation()
            {
                CatalogueDatabaseUpdateIndexUrl = GetCatalogueDatabaseUpdateIndexUrl(x.DatabaseInternalName),
                DatabasePath = Path.Combine(Path.GetDirectoryName(x.SearchTablePath) ?? x.SearchTablePath, "Catalogue.dxb"),
                UpdateLabel = x.DatabaseLabel,
                UpdateFolderPath = Path.Combine(Path.GetDirectoryName(x.SearchTablePath) ?? x.SearchTablePath, "Update"),
            });

            var databaseUpdateInformation = new UpdateInformation()
            {
                CatalogueExecutablePath = Process.GetCurrentProcess().MainModule.FileName,
                CatalogueStartupArguments = aggregatedCommandLineArguments,
                CatalogueUpdateInformationUrl = catalogueUpdateIndex,
                DatabaseUpdateInformation = databaseUpdateInformations,
                ErrorLogPath = Path.Combine(
                    Path.GetTempPath(),
                    _manufacturerOpkName,
                    "Update",
                    "Error.log")
            };

            UpdateXmlBuilder xmlBuilder = new UpdateXmlBuilder(databaseUpdateInformation);

            // The file name depends only on the manufacturer, so a second run for the same
            // manufacturer overwrites it.
            string xmlFilename = Path.Combine(Path.GetTempPath(), _manufacturerOpkName + "_UpdateInfo.xml");
            xmlBuilder.Create(xmlFilename);

            // Without EnableRaisingEvents, Exited never fires and the XML file is never deleted.
            // The file must exist until the updater exits, because the updater reads it.
            Process process = new Process()
            {
                StartInfo = new ProcessStartInfo(_CatalogueUpdaterPath, "-xml \"" + xmlFilename + "\""),
                EnableRaisingEvents = true
            };
            process.Exited += (sender, args) => File.Delete(xmlFilename);

            process.Start();
        }
    }
}
