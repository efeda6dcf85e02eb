// Stand-in for the catalogue database library (Structure.DBA): reads a catalogue file
// (Catalogue.dxb, plain XML) with its luminaires, files, manufacturer entries and status values.
// File contents are read from paths relative to the catalogue's folder.
//
// <Catalogue>
//   <Status Key="DBTimestamp" Value="20240301120000"/>
//   <File NodeId="9001" Path="Files/9001.png" ReducedPath="Files/9001_small.png"/>
//   <Manufacturer Name="…"><Picture FileId="9900"/></Manufacturer>
//   <Luminaire NodeId="1001" Name="…" Number="…" Description="…" PictureId="9001" Group1="…" Group2="…">
//     <Property Label="Power" Value="12 W"/>
//     <Photometry LampName="…" Quantity="1" Flux="1200" Power="12" ColorTemperature="3000" Cri="80" LdcId="9201"/>
//   </Luminaire>
// </Catalogue>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Structure
{
    public enum DBAReturnState
    {
        DB_NOT_OPEN,
        OK
    }

    /// <summary>Access to one catalogue file.</summary>
    public class DBA
    {
        /// <summary>What a cache does once its limit is reached.</summary>
        public enum CacheStrategy
        {
            /// <summary>The cache is cleared and switched off once the limit is exceeded.</summary>
            OffLimitExceed
        }

        private readonly string _path;
        private readonly object _lock = new object();
        private XElement _root;
        private Dictionary<int, XElement> _files;
        private Dictionary<int, XElement> _luminaires;
        private readonly Cache<Article> _articleCache = new Cache<Article>();
        private readonly Cache<File> _itemCache = new Cache<File>();

        public DBA(string path)
        {
            _path = path;
        }

        public bool UseCatalogueCache { get; set; }
        public long ArticleCacheLimit { get; set; }
        public CacheStrategy ArticleCacheStrategy { get; set; }
        public long ItemCacheLimit { get; set; }
        public CacheStrategy ItemCacheStrategy { get; set; }

        public DBAReturnState State { get; private set; } = DBAReturnState.DB_NOT_OPEN;

        /// <summary>Reads and parses the catalogue file; a missing or malformed file throws.</summary>
        public void OpenDBConnection()
        {
            lock (_lock)
            {
                var root = XDocument.Load(_path).Root;
                if (root == null || root.Name != "Catalogue")
                    throw new InvalidDataException("Not a catalogue file: " + _path);
                _files = root.Elements("File").ToDictionary(f => (int)f.Attribute("NodeId"));
                _luminaires = root.Elements("Luminaire").ToDictionary(l => (int)l.Attribute("NodeId"));
                _root = root;
                State = DBAReturnState.OK;
            }
        }

        /// <summary>Drops the parsed catalogue and the caches. A later read opens the file again.</summary>
        public void CloseDBConnection()
        {
            lock (_lock)
            {
                _root = null;
                _files = null;
                _luminaires = null;
                _articleCache.Clear();
                _itemCache.Clear();
                State = DBAReturnState.DB_NOT_OPEN;
            }
        }

        /// <summary>True when at least one file of the catalogue has a reduced picture.</summary>
        public bool AreReducedImagesAvailable()
        {
            EnsureOpen();
            return _files.Values.Any(f => f.Attribute("ReducedPath") != null);
        }

        /// <summary>The file with the node id, or null if there is none.</summary>
        public File GetFile(int nodeId, bool withContent, bool useCache)
        {
            EnsureOpen();
            if (!_files.TryGetValue(nodeId, out var element))
                return null;
            if (!withContent)
                return new File { NodeId = nodeId, FileName = Path.GetFileName((string)element.Attribute("Path")) };
            if (useCache && UseCatalogueCache && _itemCache.TryGet(nodeId, out var cached))
                return cached;
            var file = ReadFile(nodeId, (string)element.Attribute("Path"));
            if (useCache && UseCatalogueCache)
                _itemCache.Add(nodeId, file, ItemCacheLimit);
            return file;
        }

        /// <summary>The reduced picture of a picture node; throws if the node has none.</summary>
        public File GetReducedImageFile(int nodeId, bool withContent, bool useCache)
        {
            EnsureOpen();
            var reducedPath = _files.TryGetValue(nodeId, out var element) ? (string)element.Attribute("ReducedPath") : null;
            if (reducedPath == null)
                throw new KeyNotFoundException("No reduced picture for node " + nodeId);
            return withContent ? ReadFile(nodeId, reducedPath) : new File { NodeId = nodeId, FileName = Path.GetFileName(reducedPath) };
        }

        public Article GetLuminaireUsingFileCache(int nodeId)
        {
            return GetLuminaireUsingFileCache(nodeId, 0);
        }

        /// <summary>
        /// The luminaire with its photometries and their light distribution files. The catalogue
        /// holds one language, so <paramref name="languageId"/> does not change the texts.
        /// Throws for an unknown node id.
        /// </summary>
        public Article GetLuminaireUsingFileCache(int nodeId, int languageId)
        {
            EnsureOpen();
            if (UseCatalogueCache && _articleCache.TryGet(nodeId, out var cached))
                return cached;
            if (!_luminaires.TryGetValue(nodeId, out var l))
                throw new KeyNotFoundException("No luminaire with node id " + nodeId + " in " + _path);

            var article = new Article
            {
                NodeId = nodeId,
                Name = (string)l.Attribute("Name"),
                Number = (string)l.Attribute("Number"),
                Description = (string)l.Attribute("Description"),
                PictureId = (int?)l.Attribute("PictureId") ?? 0,
                Group1 = (string)l.Attribute("Group1"),
                Group2 = (string)l.Attribute("Group2"),
                Properties = l.Elements("Property")
                    .Select(p => new KeyValuePair<string, string>((string)p.Attribute("Label"), (string)p.Attribute("Value"))).ToList(),
                Photometries = l.Elements("Photometry").Select(p => new Photometry
                {
                    LampName = (string)p.Attribute("LampName"),
                    Quantity = (int?)p.Attribute("Quantity") ?? 1,
                    Flux = ToDouble(p.Attribute("Flux")),
                    Power = ToDouble(p.Attribute("Power")),
                    ColorTemperature = (string)p.Attribute("ColorTemperature"),
                    Cri = (int?)p.Attribute("Cri") ?? 0,
                    LdcFile = GetFile((int?)p.Attribute("LdcId") ?? 0, true, true)
                }).ToList()
            };

            if (UseCatalogueCache)
                _articleCache.Add(nodeId, article, ArticleCacheLimit);
            return article;
        }

        /// <summary>The manufacturer entries of the catalogue; their pictures are read on demand.</summary>
        public List<ManufacturerInfo> GetManufacturerInfoList(bool useCache)
        {
            EnsureOpen();
            return _root.Elements("Manufacturer")
                .Select(m => new ManufacturerInfo(this, (string)m.Attribute("Name"),
                    m.Elements("Picture").Select(p => (int)p.Attribute("FileId")).ToList(), useCache))
                .ToList();
        }

        /// <summary>The status value with the key (for example "DBTimestamp"), or null.</summary>
        public string GetDatabaseStatus(string key, bool useCache)
        {
            EnsureOpen();
            return (string)_root.Elements("Status").FirstOrDefault(s => (string)s.Attribute("Key") == key)?.Attribute("Value");
        }

        private void EnsureOpen()
        {
            if (State != DBAReturnState.OK)
                OpenDBConnection();
        }

        private File ReadFile(int nodeId, string relativePath)
        {
            var fullPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_path)), relativePath);
            return new File { NodeId = nodeId, FileName = Path.GetFileName(relativePath), BinaryContent = System.IO.File.ReadAllBytes(fullPath) };
        }

        private static double ToDouble(XAttribute attribute)
        {
            return attribute == null ? 0 : double.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>A node id cache that switches itself off once its limit is exceeded.</summary>
        private class Cache<T>
        {
            private readonly Dictionary<int, T> _entries = new Dictionary<int, T>();
            private bool _off;

            public bool TryGet(int nodeId, out T value)
            {
                lock (_entries)
                    return _entries.TryGetValue(nodeId, out value);
            }

            public void Add(int nodeId, T value, long limit)
            {
                lock (_entries)
                {
                    if (_off)
                        return;
                    _entries[nodeId] = value;
                    if (_entries.Count > limit)
                    {
                        _entries.Clear();
                        _off = true;
                    }
                }
            }

            public void Clear()
            {
                lock (_entries)
                {
                    _entries.Clear();
                    _off = false;
                }
            }
        }
    }

    /// <summary>A manufacturer entry of the catalogue with its pictures.</summary>
    public class ManufacturerInfo
    {
        private readonly DBA _dba;
        private readonly List<int> _pictureIds;
        private readonly bool _useCache;

        internal ManufacturerInfo(DBA dba, string name, List<int> pictureIds, bool useCache)
        {
            _dba = dba;
            Name = name;
            _pictureIds = pictureIds;
            _useCache = useCache;
        }

        public string Name { get; }

        /// <summary>The picture at the index, or null if there is none.</summary>
        public File GetPicture(int index)
        {
            return index >= 0 && index < _pictureIds.Count ? _dba.GetFile(_pictureIds[index], true, _useCache) : null;
        }
    }
}
