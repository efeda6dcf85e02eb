// Stand-in for the plug-in components' article model (Dial.PlugInComponents.Model): the
// luminaires of a catalogue's search table, as ArticleStructureGenerator reads them and the
// search back end filters them. Plain data only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Dial.PlugIns.Models.Enums;

namespace Dial.PlugInComponents.Model
{
    /// <summary>The catalogue database an article or group element was read from.</summary>
    public class Database
    {
        public string Label { get; set; }
    }

    /// <summary>What articles and group elements share: identity, name, picture and origin.</summary>
    public class BaseArticle
    {
        public int NodeId { get; set; }
        public string Name { get; set; }
        public int SortNo { get; set; }
        public string DescriptionText { get; set; }
        public int Picture { get; set; }
        public Database Database { get; set; }

        /// <summary>The groups of the article by key ("Group1" … "Group20").</summary>
        public Dictionary<string, Group> Groups { get; set; } = new Dictionary<string, Group>();

        public List<Region> Regions { get; set; } = new List<Region>();
    }

    /// <summary>A luminaire of the search table.</summary>
    public class Article : BaseArticle
    {
        public Guid UpdateGuid { get; set; }
        public string Number { get; set; }
        public int Ldc { get; set; }
        public double Power { get; set; }
        public double Flux { get; set; }
        public double TotalFlux { get; set; }
        public string ProductType { get; set; }
        public List<string> Applications { get; set; } = new List<string>();
        public List<ArticleMountingType> MountingTypes { get; set; } = new List<ArticleMountingType>();
        public double InstallationLength { get; set; }
        public double InstallationWidth { get; set; }
        public double InstallationDepth { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public string Shape { get; set; }
        public string LightDistribution { get; set; }
        public string LightDistributionType { get; set; }
        public string Ip { get; set; }
        public string Ik { get; set; }
        public List<string> Labels { get; set; } = new List<string>();
        public List<EmergencyLightingProperty> EmergencyLightingProperties { get; set; } = new List<EmergencyLightingProperty>();
        public string EmergencyPowerSupply { get; set; }
        public List<Equipment> Equipments { get; set; } = new List<Equipment>();

        /// <summary>The lamps of all equipments.</summary>
        public List<Lamp> Lamps { get; set; } = new List<Lamp>();

        public Dictionary<string, string> AdditionalInfos { get; set; } = new Dictionary<string, string>();
    }

    public class ArticleMountingType
    {
        public string MountingType { get; set; }
    }

    public class Equipment
    {
        public int SortNo { get; set; }
        public List<Lamp> Lamps { get; set; } = new List<Lamp>();
    }

    public class Lamp
    {
        public string LampType { get; set; }
        public string Socket { get; set; }
        public string ColorTemperature { get; set; }
        public string LightColour { get; set; }
        public int Cri { get; set; }
        public double Flux { get; set; }
        public double Power { get; set; }
    }

    /// <summary>A region and the articles offered in it.</summary>
    public class Region
    {
        public string Name { get; set; }
        public List<Article> UsedInArticles { get; set; } = new List<Article>();
    }

    /// <summary>A group ("Group1" …) and its elements by node id.</summary>
    public class Group
    {
        public string Name { get; set; }
        public ConcurrentDictionary<int, GroupElement> Elements { get; set; } = new ConcurrentDictionary<int, GroupElement>();
    }

    /// <summary>One value of a group, such as an application, with the articles that carry it.</summary>
    public class GroupElement
    {
        public int NodeId { get; set; }
        public string Name { get; set; }
        public int SortNo { get; set; }
        public string DescriptionText { get; set; }

        /// <summary>0 when the element has no picture of its own.</summary>
        public int Picture { get; set; }

        public Database Database { get; set; }
        public List<BaseArticle> UsedInArticles { get; set; } = new List<BaseArticle>();
    }
}
