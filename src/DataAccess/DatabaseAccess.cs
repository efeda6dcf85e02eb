/*
 * Keeps the plug-in's catalogue databases open and merges their articles, regions and groups into
 * one in-memory set, held by a lazily created singleton. One of the two initializers must run
 * first. Each opens a DBA on the Catalogue.dxb file next to a search table, records it in
 * DbaRepository under its label, and starts an ArticleStructureGenerator whose StructureCreated
 * event feeds LoadProducts. LoadProducts appends each database's data under a named mutex and
 * counts finished databases; the last one triggers data correction and ArticlesRead, then clears
 * IsBusy. Image loading, manufacturer info, export and sending all reach a database through GetDba
 * by label.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dial.PlugIns.Backend.DataCorrection;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.Model;
using Dial.Infrastructure.Logging;
using Dial.PlugInComponents;
using Dial.PlugInComponents.Model;
using Structure;
using Dial.PlugIns.Models;
using Article = Dial.PlugInComponents.Model.Article;

namespace Dial.PlugIns.Standard.Offline.DataAccess
{
    public class DatabaseAccess
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, even when several threads
        /// request it at the same time.
        /// </summary>
        private readonly static Lazy<DatabaseAccess> LazyInstance = new Lazy<DatabaseAccess>(() => new DatabaseAccess());

        /// <summary>
        /// Copy of the language id taken at initialization; SendToDialux reads the controller's
        /// current value instead.
        /// </summary>
        public int LanguageId { get; private set; }

        public List<DbaRepository> DbaRepository { get; private set; }

        public List<Article> Articles { get; private set; }

        public List<Region> Regions { get; private set; }

        /// <summary>
        /// Keyed by group name and filled by MergeGroups, so same-named elements from several
        /// databases share one entry.
        /// </summary>
        public ConcurrentDictionary<string, MergedGroup> Groups { get; private set; }

        private ILogger _logger;
        private LanguageController _languageController;

        private string _databaseLabel;

        private List<SearchTableLocationInformation> _searchTableLocationInformation;
        private string _databaseForManufacturerInfo;

        private int _nrDatabases;
        /// <summary>
        /// LoadProducts compares this counter with _nrDatabases to recognise the last database.
        /// </summary>
        private int _nrLoadedDatabases;

        public string DatabaseLabel
        {
            get
            {
                return _databaseLabel;
            }
        }

        public bool IsBusy { get; set; }

        public static DatabaseAccess GetInstance() => LazyInstance.Value;

        private DatabaseAccess()
        {
        }

        public void InitializeSingleDatabaseAccess(SearchTableLocationInformation searchTableLocationInformation, LoggingController loggingController, LanguageController languageController)
        {
            // Runs first because it creates the logger that InitializeDba's error path uses and
            // the lists that LoadProducts appends to.
            InitializeDatabaseAccess(loggingController, languageController, 1);

            _databaseLabel = searchTableLocationInformation.DatabaseLabel;
            String dbFilePath = Path.Combine(Path.GetDirectoryName(searchTableLocationInformation.SearchTablePath), "Catalogue.dxb");

            // Load DBA for reading photometrical data
            DbaRepository = new List<DbaRepository>();
            DBA dba = InitializeDba(dbFilePath);
            dba.OpenDBConnection();
            DbaRepository.Add(new DbaRepository() { DatabaseLabel = _databaseLabel, Dba = dba, UseReducedImages = dba.AreReducedImagesAvailable() });
            InitArticleStructureGenerator(searchTableLocationInformation.SearchTablePath);
        }

        public void InitializeMultiDatabaseAccess(List<SearchTableLocationInformation> searchTableLocationInformation, LoggingController loggingController, LanguageController languageController, string databaseForManufacturerInfo)
        {
            _databaseForManufacturerInfo = databaseForManufacturerInfo;
            _searchTableLocationInformation = searchTableLocationInformation;
            InitializeDatabaseAccess(loggingController, languageController, searchTableLocationInformation.Count);
            DbaRepository = new List<DbaRepository>();

            // Load stuff
            Parallel.ForEach(searchTableLocationInformation, (info) =>
            {
                String dbFilePath = Path.Combine(Path.GetDirectoryName(info.SearchTablePath), "Catalogue.dxb");

                // Load DBA for reading photometrical data
                DBA dba = InitializeDba(dbFilePath);
                dba.OpenDBConnection();
                // List<T> is not thread-safe, so additions are serialized. Entries end up in
                // completion order, so the "first entry" used by the empty-label fallback is not
                // necessarily the first element of the input list.
                lock (DbaRepository)
                {
                    DbaRepository.Add(new DbaRepository() { DatabaseLabel = info.DatabaseLabel, Dba = dba, UseReducedImages = dba.AreReducedImagesAvailable() });
                }
                InitArticleStructureGenerator(info.SearchTablePath);
            });
        }

        private void InitializeDatabaseAccess(LoggingController loggingController, LanguageController languageController, int nrDatabases)
        {
            IsBusy = true;
            _logger = loggingController.Factory.CreateForType<DatabaseAccess>();
            _languageController = languageController;
            LanguageId = languageController.LanguageId;
            _nrDatabases = nrDatabases;
            _nrLoadedDatabases = 0;
            Articles = new List<Article>();
            Regions = new List<Region>();
            Groups = new ConcurrentDictionary<string, MergedGroup>();
        }
        private DBA InitializeDba(string dbFilePath)
        {
            try
            {
                // Article and item caches of the DBA are capped at 100 and 1000 entries, both
                // using the OffLimitExceed strategy.
                return new DBA(dbFilePath)
                {
                    UseCatalogueCache = true,
                    ArticleCacheLimit = 100L,
                    ArticleCacheStrategy = DBA.CacheStrategy.OffLimitExceed,
                    ItemCacheLimit = 1000L,
                    ItemCacheStrategy = DBA.CacheStrategy.OffLimitExceed
                };
            }
            catch (Exception e)
            {
                _logger.Error(e, "Can't initialize DBA");
                // Rethrown after logging, so a database that cannot be opened aborts the calling
                // initializer.
                throw;
            }
        }

        private void InitArticleStructureGenerator(String searchTablePath)
        {
            ArticleStructureGenerator articleStructureGenerator;
            try
            {
                articleStructureGenerator = new ArticleStructureGenerator(searchTablePath);
                articleStructureGenerator.StructureCreated += () => LoadProducts(articleStructureGenerator);
                articleStructureGenerator.ReadArticles();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Can't generate article structure.");
                return;
            }
        }

        private void LoadProducts(ArticleStructureGenerator articleStructureGenerator)
        {
            bool allLoaded = false;
            // A named mutex is shared by name across threads and processes. Every LoadProducts
            // call, including those from parallel generators, waits for the same lock before
            // touching Articles, Regions, Groups and the counter.
            using (Mutex m = new Mutex(false, nameof(LoadProducts)))
            {
                bool hasHandle = false;
                try
                {
                    // WaitOne blocks without a timeout. If the mutex was abandoned it throws,
                    // hasHandle stays false, and the catch logs the ownership message.
                    hasHandle = m.WaitOne();

                    Articles.AddRange(articleStructureGenerator.Articles.Values);
                    Regions.AddRange(articleStructureGenerator.Regions.Values);
                    MergeGroups(articleStructureGenerator.Groups);

                    _nrLoadedDatabases += 1;
                    // Example: with three databases, only the call that raises the counter from 2
                    // to 3 sets allLoaded.
                    allLoaded = _nrLoadedDatabases == _nrDatabases;
                }
                catch (Exception e)
                {
                    _logger.Error(e, hasHandle ? "Could not load data" : "Unable to get ownership of the mutex");
                }
                finally
                {
                    if (hasHandle)
                        m.ReleaseMutex();
                }
            }

            // Correction and ArticlesRead happen once, in the call that loaded the last expected
            // database. They then see the merged article list of all databases.
            if (allLoaded)
            {
                new DataCorrector().CorrectArticleInfos(Articles);

                InvokeArticlesRead();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Elements are merged by name: a name already present gets the new UsedInArticles
        /// appended, otherwise the element object itself is added. Example: database A has group
        /// Color with White used in articles 1 and 2, and database B has White in article 5; the
        /// merged White then lists 1, 2 and 5, with repeats kept.
        /// </summary>
        private void MergeGroups(ConcurrentDictionary<string, Group> newGroups)
        {
            foreach (var newGroup in newGroups)
            {
                if (!Groups.ContainsKey(newGroup.Key))
                {
                    Groups.TryAdd(newGroup.Key, new MergedGroup()
                    {
                        Name = newGroup.Key,
                        Elements = new List<GroupElement>()
                    });
                }

                foreach (var newGroupElement in newGroup.Value.Elements.Values)
                {
                    if (Groups[newGroup.Key].Elements.Any(e => e.Name.Equals(newGroupElement.Name)))
                    {
                        Groups[newGroup.Key].Elements.First(e => e.Name.Equals(newGroupElement.Name)).UsedInArticles.AddRange(newGroupElement.UsedInArticles);
                    }
                    else
                    {
                        Groups[newGroup.Key].Elements.Add(newGroupElement);
                    }
                }
            }
        }

        public void SendToDialux(Article article)
        {
            using (new WaitCursor())
            {
                // The luminaire is loaded in the controller's current language and checked before
                // sending. Only the send step is guarded, so failures while loading propagate to
                // the caller.
                Structure.Article convertedArticle = GetDba(article.Database.Label).GetLuminaireUsingFileCache(article.NodeId, _languageController.LanguageId);

                if (ULDEngine.HasArticleInvalidPhotometries(convertedArticle))
                {
                    _logger.Error("Article has invalid photometries: " + article.Name + "_" + article.Number);
                    return;
                }

                try
                {
                    ULDEngine.CreateULDAndSendToProject(convertedArticle);
                }
                catch (Exception e)
                {
                    _logger.Error("Can't send article to DIALux. " + e.Message);
                }
            }
        }

        /// <summary>
        /// A node id of 0 yields null. When the database offers reduced images, the reduced file is
        /// tried first; if that throws, the full file is loaded instead.
        /// </summary>
        public Structure.File LoadImageFile(int fileNodeId, string databaseLabel)
        {
            if (fileNodeId == 0)
                return null;

            DBA dba = GetDba(databaseLabel);
            
            if (GetUseReducedImages(databaseLabel))
            {
                Structure.File result;              
                
                try
                {
                    result = dba.GetReducedImageFile(fileNodeId, true, false);
                }
                catch (Exception)
                {
                    result = dba.GetFile(fileNodeId, true, false);
                }

                return result;
            }
            
            return dba.GetFile(fileNodeId, true, false);
        }

        public ManufacturerInfo GetManufacturerInfo()
        {
            // The manufacturer database is found by internal name in the multi-database list. If
            // that list is null (the single-database initializer never sets it) or nothing
            // matches, the label is empty and GetDba falls back to the first repository entry.
            var databaseLabel = (_searchTableLocationInformation != null && _searchTableLocationInformation.Any(x => x.DatabaseInternalName.Equals(_databaseForManufacturerInfo))) ? _searchTableLocationInformation.First(x => x.DatabaseInternalName.Equals(_databaseForManufacturerInfo)).DatabaseLabel : "";
            var manufacturerInfos = GetDba(databaseLabel).GetManufacturerInfoList(false);

            // Only the first manufacturer entry is returned; a null or empty list yields null.
            return manufacturerInfos != null && manufacturerInfos.Any() ? manufacturerInfos[0] : null;
        }

        /// <summary>
        /// A null or whitespace label selects the first repository entry. Any other label must
        /// match exactly, otherwise First throws InvalidOperationException.
        /// </summary>
        public DBA GetDba(string databaseLabel)
        {
            return string.IsNullOrWhiteSpace(databaseLabel)
                ? DbaRepository.First().Dba
                : DbaRepository.First(x => x.DatabaseLabel.Equals(databaseLabel)).Dba;
        }

        public bool GetUseReducedImages(string databaseLabel)
        {
            return string.IsNullOrWhiteSpace(databaseLabel)
                ? DbaRepository.First().UseReducedImages
                : DbaRepository.First(x => x.DatabaseLabel.Equals(databaseLabel)).UseReducedImages;
        }

        /// <summary>
        /// Results follow the order of the identifiers. With a label, both node id and database
        /// must match; without one, the first article with that node id is taken from whichever
        /// database supplied it. A missing article makes First throw.
        /// </summary>
        public List<Article> GetArticles(List<ArticleIdentifier> articleIdentifiers)
        {
            var selectedArticles = new List<Article>();

            foreach (var articleIdentifier in articleIdentifiers)
            {
                if(articleIdentifier.DatabaseLabel != null)
                {
                    selectedArticles.Add(Articles.First(a => a.NodeId == articleIdentifier.ArticleId && a.Database.Label.Equals(articleIdentifier.DatabaseLabel)));
                }
                else
                {
                    selectedArticles.Add(Articles.First(a => a.NodeId == articleIdentifier.ArticleId));
                }
            }

            return selectedArticles;
        }

        /// <summary>
        /// Raised at most once per initialization, after all expected databases are loaded and
        /// corrected, so handlers attached later miss it.
        /// </summary>
        public event Action ArticlesRead;

        private void InvokeArticlesRead()
        {
            ArticlesRead?.Invoke();
        }
    }
}
