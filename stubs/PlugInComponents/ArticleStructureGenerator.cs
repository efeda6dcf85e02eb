// Stand-in for the plug-in components' search table reader (Dial.PlugInComponents.
// ArticleStructureGenerator): reads a catalogue's search table (plain XML) into the article model
// with its regions and groups. The database label is the name of the search table's folder.
//
// <SearchTable>
//   <Group Key="Group1">
//     <Element NodeId="5001" Name="Downlights" SortNo="1" Picture="9051" Description="…"/>
//   </Group>
//   <Article NodeId="1001" Name="…" Number="…" SortNo="1" Description="…" Picture="9001" Ldc="9201"
//            UpdateGuid="…" ProductType="…" Power="12" Flux="1000" TotalFlux="1200"
//            InstallationLength="…" InstallationWidth="…" InstallationDepth="…" Length="…" Width="…" Height="…"
//            Shape="…" LightDistribution="…" LightDistributionType="…" Ip="IP20" Ik="IK02" EmergencyPowerSupply="…">
//     <Region>Europe</Region> <Application>Office</Application> <MountingType>Recessed</MountingType>
//     <Label>CE</Label> <EmergencyLighting>None</EmergencyLighting>
//     <GroupElement Key="Group1" NodeId="5001"/>
//     <Equipment SortNo="0"><Lamp LampType="LED" Socket="…" ColorTemperature="3000" LightColour="…" Cri="80" Flux="1200" Power="12"/></Equipment>
//     <AdditionalInfo Key="AdditionalPicture1" Value="9301"/>
//   </Article>
// </SearchTable>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dial.PlugIns.Models.Enums;
using Dial.PlugInComponents.Model;

namespace Dial.PlugInComponents
{
    /// <summary>Builds the articles, regions and groups of one catalogue from its search table.</summary>
    public class ArticleStructureGenerator
    {
        /// <summary>The number of group keys, "Group1" … "Group20".</summary>
        private const int GroupCount = 20;

        private readonly XElement _root;
        private readonly string _databaseLabel;

        /// <summary>Loads the search table; a missing or malformed file throws.</summary>
        public ArticleStructureGenerator(string searchTablePath)
        {
            _root = XDocument.Load(searchTablePath).Root;
            _databaseLabel = Path.GetFileName(Path.GetDirectoryName(Path.GetFullPath(searchTablePath)));
            if (_root == null || _root.Name != "SearchTable")
                throw new FormatException("Not a search table: " + searchTablePath);
        }

        /// <summary>The articles by node id.</summary>
        public Dictionary<int, Article> Articles { get; } = new Dictionary<int, Article>();

        /// <summary>The regions by name, each with the articles offered in it.</summary>
        public Dictionary<string, Region> Regions { get; } = new Dictionary<string, Region>();

        /// <summary>All groups by key ("Group1" … "Group20"), each with its elements.</summary>
        public ConcurrentDictionary<string, Group> Groups { get; } = new ConcurrentDictionary<string, Group>();

        /// <summary>Raised when ReadArticles has built the structure.</summary>
        public event Action StructureCreated;

        /// <summary>Builds Articles, Regions and Groups from the search table, then raises StructureCreated.</summary>
        public void ReadArticles()
        {
            Articles.Clear();
            Regions.Clear();
            Groups.Clear();
            var database = new Database { Label = _databaseLabel };

            for (int i = 1; i <= GroupCount; i++)
                Groups["Group" + i] = new Group { Name = "Group" + i };

            foreach (var g in _root.Elements("Group"))
            {
                var group = Groups[(string)g.Attribute("Key")];
                foreach (var e in g.Elements("Element"))
                {
                    var element = new GroupElement
                    {
                        NodeId = (int)e.Attribute("NodeId"),
                        Name = (string)e.Attribute("Name"),
                        SortNo = (int?)e.Attribute("SortNo") ?? 0,
                        DescriptionText = (string)e.Attribute("Description"),
                        Picture = (int?)e.Attribute("Picture") ?? 0,
                        Database = database
                    };
                    group.Elements[element.NodeId] = element;
                }
            }

            foreach (var a in _root.Elements("Article"))
            {
                var article = ReadArticle(a, database);
                Articles.Add(article.NodeId, article);

                for (int i = 1; i <= GroupCount; i++)
                    article.Groups["Group" + i] = new Group { Name = "Group" + i };
                foreach (var reference in a.Elements("GroupElement"))
                {
                    var key = (string)reference.Attribute("Key");
                    var element = Groups[key].Elements[(int)reference.Attribute("NodeId")];
                    article.Groups[key].Elements[element.NodeId] = element;
                    element.UsedInArticles.Add(article);
                }

                foreach (var name in a.Elements("Region").Select(r => r.Value))
                {
                    if (!Regions.TryGetValue(name, out var region))
                        Regions.Add(name, region = new Region { Name = name });
                    region.UsedInArticles.Add(article);
                    article.Regions.Add(region);
                }
            }

            StructureCreated?.Invoke();
        }

        private static Article ReadArticle(XElement a, Database database)
        {
            var article = new Article
            {
                NodeId = (int)a.Attribute("NodeId"),
                Name = (string)a.Attribute("Name"),
                Number = (string)a.Attribute("Number"),
                SortNo = (int?)a.Attribute("SortNo") ?? 0,
                DescriptionText = (string)a.Attribute("Description"),
                Picture = (int?)a.Attribute("Picture") ?? 0,
                Ldc = (int?)a.Attribute("Ldc") ?? 0,
                Database = database,
                UpdateGuid = a.Attribute("UpdateGuid") == null ? Guid.Empty : Guid.Parse(a.Attribute("UpdateGuid").Value),
                ProductType = (string)a.Attribute("ProductType"),
                Power = ToDouble(a, "Power"),
                Flux = ToDouble(a, "Flux"),
                TotalFlux = ToDouble(a, "TotalFlux"),
                InstallationLength = ToDouble(a, "InstallationLength"),
                InstallationWidth = ToDouble(a, "InstallationWidth"),
                InstallationDepth = ToDouble(a, "InstallationDepth"),
                Length = ToDouble(a, "Length"),
                Width = ToDouble(a, "Width"),
                Height = ToDouble(a, "Height"),
                Shape = (string)a.Attribute("Shape"),
                LightDistribution = (string)a.Attribute("LightDistribution"),
                LightDistributionType = (string)a.Attribute("LightDistributionType"),
                Ip = (string)a.Attribute("Ip"),
                Ik = (string)a.Attribute("Ik"),
                EmergencyPowerSupply = (string)a.Attribute("EmergencyPowerSupply"),
                Applications = a.Elements("Application").Select(e => e.Value).ToList(),
                MountingTypes = a.Elements("MountingType").Select(e => new ArticleMountingType { MountingType = e.Value }).ToList(),
                Labels = a.Elements("Label").Select(e => e.Value).ToList(),
                EmergencyLightingProperties = a.Elements("EmergencyLighting")
                    .Select(e => (EmergencyLightingProperty)Enum.Parse(typeof(EmergencyLightingProperty), e.Value)).ToList(),
                Equipments = a.Elements("Equipment").Select(e => new Equipment
                {
                    SortNo = (int?)e.Attribute("SortNo") ?? 0,
                    Lamps = e.Elements("Lamp").Select(l => new Lamp
                    {
                        LampType = (string)l.Attribute("LampType"),
                        Socket = (string)l.Attribute("Socket"),
                        ColorTemperature = (string)l.Attribute("ColorTemperature"),
                        LightColour = (string)l.Attribute("LightColour"),
                        Cri = (int?)l.Attribute("Cri") ?? 0,
                        Flux = ToDouble(l, "Flux"),
                        Power = ToDouble(l, "Power")
                    }).ToList()
                }).ToList(),
                AdditionalInfos = a.Elements("AdditionalInfo").ToDictionary(i => (string)i.Attribute("Key"), i => (string)i.Attribute("Value"))
            };
            article.Lamps = article.Equipments.SelectMany(e => e.Lamps).ToList();
            return article;
        }

        private static double ToDouble(XElement element, string name)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? 0 : double.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }
    }
}
