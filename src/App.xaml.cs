using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Properties;
using Dial.PlugIns.Standard.Offline.Resources;
using Dial.PlugIns.Standard.Offline.Updater;
using Dial.PlugIns.Standard.Offline.View;
using Dial.PlugIns.Standard.Offline.ViewModel;

namespace Dial.PlugIns.Standard.Offline
{
    /// <summary>
    /// Starts the catalogue. The first argument names the folder that holds one sub-folder per
    /// catalogue database (default: "Catalogues" beside the program), the second is the LCID.
    /// </summary>
    public partial class App : Application
    {
        private const string SearchTableFileName = "SearchTable.xml";

        private LocalizedConfiguration _config;
        private LoggingController _loggingController;
        private LanguageController _languageController;
        private List<SearchTableLocationInformation> _databases;
        private MainContentViewModel _mainContentViewModel;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            using (var stream = new MemoryStream(Resource.Configuration))
            {
                _config = (LocalizedConfiguration)new XmlSerializer(typeof(LocalizedConfiguration)).Deserialize(stream);
            }

            _loggingController = new LoggingController();
            _loggingController.InitializeRemoteLogger(_config.ManufacturerOpkName, _config.SetupGuid);
            _languageController = new LanguageController(_config.SupportedLanguages, e.Args);

            var catalogueFolder = e.Args.Length > 0 ? e.Args[0] : Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Catalogues");
            _databases = Directory.GetDirectories(catalogueFolder)
                .Where(folder => File.Exists(Path.Combine(folder, SearchTableFileName)))
                .OrderBy(folder => folder)
                .Select(folder => new SearchTableLocationInformation
                {
                    SearchTablePath = Path.Combine(folder, SearchTableFileName),
                    DatabaseLabel = Path.GetFileName(folder),
                    DatabaseInternalName = Path.GetFileName(folder)
                })
                .ToList();

            var databaseAccess = DatabaseAccess.GetInstance();
            var statisticsController = new StatisticsController(_config.ManufacturerOpkName);
            var updater = new PlugInUpdater(_loggingController, databaseAccess, _databases, _config.ManufacturerOpkName);

            _mainContentViewModel = new MainContentViewModel(_config, _loggingController, statisticsController, updater, _databases);
            _mainContentViewModel.DatabaseSelected += database =>
            {
                Settings.Default.LastDatabase = database.DatabaseLabel;
                Settings.Default.Save();
                LoadDatabases(database);
            };

            // FilterViewModel queues work on the calling thread's dispatcher, so the search is
            // built on the UI thread, while the database access is still busy.
            databaseAccess.ArticlesRead += () => Dispatcher.Invoke(() => _mainContentViewModel.InitializeArticleSearch(databaseAccess));

            new MainWindow { DataContext = _mainContentViewModel }.Show();

            LoadDatabases(_databases.FirstOrDefault(x => x.DatabaseLabel == Settings.Default.LastDatabase) ?? _databases.First());
        }

        /// <summary>
        /// Loads all databases together with comprehensive search, otherwise the given one, off the UI thread.
        /// </summary>
        private void LoadDatabases(SearchTableLocationInformation database)
        {
            var databaseAccess = DatabaseAccess.GetInstance();

            if (_config.ComprehensiveSearch)
            {
                System.Threading.Tasks.Task.Run(() => databaseAccess.InitializeMultiDatabaseAccess(_databases, _loggingController, _languageController, _config.DatabaseForManufacturerInfo));
            }
            else
            {
                System.Threading.Tasks.Task.Run(() => databaseAccess.InitializeSingleDatabaseAccess(database, _loggingController, _languageController));
            }
        }
    }
}
