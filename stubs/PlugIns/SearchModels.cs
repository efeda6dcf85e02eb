// Stand-in for the search back end's query and filter models (Dial.PlugIns.Models.Queries,
// Dial.PlugIns.Models.Filter): a small working replacement holding the user's criteria and the values the
// filter panel offers. Plain data only.
using System.Collections.Generic;
using System.Linq;
using Dial.PlugIns.Models.Enums;
using Dial.PlugIns.Models.Queries;

namespace Dial.PlugIns.Models.Queries
{
    /// <summary>An integer range; a null bound is open.</summary>
    public class Range
    {
        public Range() { }
        public Range(int? min, int? max) { Min = min; Max = max; }
        public int? Min { get; set; }
        public int? Max { get; set; }
    }

    /// <summary>A range of values, both bounds inclusive.</summary>
    public class Range<T>
    {
        public Range() { }
        public Range(T min, T max) { Min = min; Max = max; }
        public T Min { get; set; }
        public T Max { get; set; }
    }

    /// <summary>
    /// The selections of the filter panel. Empty lists, empty strings, "-", null ranges and open
    /// bounds do not filter; see FilterService.
    /// </summary>
    public class SearchCriteria
    {
        /// <summary>The selections of Group1 … Group20, by index 0 … 19.</summary>
        internal readonly List<string>[] Groups = new List<string>[20];

        public string Region { get; set; }
        public List<string> Group1 { get => Groups[0]; set => Groups[0] = value; }
        public List<string> Group2 { get => Groups[1]; set => Groups[1] = value; }
        public List<string> Group3 { get => Groups[2]; set => Groups[2] = value; }
        public List<string> Group4 { get => Groups[3]; set => Groups[3] = value; }
        public List<string> Group5 { get => Groups[4]; set => Groups[4] = value; }
        public List<string> Group6 { get => Groups[5]; set => Groups[5] = value; }
        public List<string> Group7 { get => Groups[6]; set => Groups[6] = value; }
        public List<string> Group8 { get => Groups[7]; set => Groups[7] = value; }
        public List<string> Group9 { get => Groups[8]; set => Groups[8] = value; }
        public List<string> Group10 { get => Groups[9]; set => Groups[9] = value; }
        public List<string> Group11 { get => Groups[10]; set => Groups[10] = value; }
        public List<string> Group12 { get => Groups[11]; set => Groups[11] = value; }
        public List<string> Group13 { get => Groups[12]; set => Groups[12] = value; }
        public List<string> Group14 { get => Groups[13]; set => Groups[13] = value; }
        public List<string> Group15 { get => Groups[14]; set => Groups[14] = value; }
        public List<string> Group16 { get => Groups[15]; set => Groups[15] = value; }
        public List<string> Group17 { get => Groups[16]; set => Groups[16] = value; }
        public List<string> Group18 { get => Groups[17]; set => Groups[17] = value; }
        public List<string> Group19 { get => Groups[18]; set => Groups[18] = value; }
        public List<string> Group20 { get => Groups[19]; set => Groups[19] = value; }
        public List<string> ProductType { get; set; }
        public List<string> Application { get; set; }
        public List<string> MountingType { get; set; }
        public Range InstallationLength { get; set; }
        public Range InstallationWidth { get; set; }
        public Range InstallationDepth { get; set; }
        public List<string> LampType { get; set; }
        public List<string> Socket { get; set; }
        public Range<double> TotalPower { get; set; }
        public Range<double> Efficacy { get; set; }
        public Range<double> TotalFlux { get; set; }
        public string LightColour { get; set; }
        public Range ColourTemperature { get; set; }

        /// <summary>Minimum colour rendering index; 0 means no criterion.</summary>
        public int Cri { get; set; }

        public List<string> DcLightDistribution { get; set; }
        public List<string> LightDistributionType { get; set; }
        public List<string> Shape { get; set; }
        public Range Length { get; set; }
        public Range Width { get; set; }
        public Range Height { get; set; }
        public string Ip { get; set; }
        public string Ik { get; set; }
        public List<string> Label { get; set; }
        public List<EmergencyLightingProperty> EmergencyLightingProperties { get; set; }
        public List<string> EmergencyPowerSupply { get; set; }
    }
}

namespace Dial.PlugIns.Models.Filter
{
    /// <summary>
    /// The values a set of articles offers to the filter panel; built by
    /// StandardProductInformationProvider. Ranges are 0 to 0 when no article has data.
    /// </summary>
    public class SearchPossibilities
    {
        /// <summary>The element names of Group1 … Group20, by index 0 … 19.</summary>
        internal readonly List<string>[] GroupNames = Enumerable.Range(0, 20).Select(_ => new List<string>()).ToArray();

        public List<string> Group1Names => GroupNames[0];
        public List<string> Group2Names => GroupNames[1];
        public List<string> Group3Names => GroupNames[2];
        public List<string> Group4Names => GroupNames[3];
        public List<string> Group5Names => GroupNames[4];
        public List<string> Group6Names => GroupNames[5];
        public List<string> Group7Names => GroupNames[6];
        public List<string> Group8Names => GroupNames[7];
        public List<string> Group9Names => GroupNames[8];
        public List<string> Group10Names => GroupNames[9];
        public List<string> Group11Names => GroupNames[10];
        public List<string> Group12Names => GroupNames[11];
        public List<string> Group13Names => GroupNames[12];
        public List<string> Group14Names => GroupNames[13];
        public List<string> Group15Names => GroupNames[14];
        public List<string> Group16Names => GroupNames[15];
        public List<string> Group17Names => GroupNames[16];
        public List<string> Group18Names => GroupNames[17];
        public List<string> Group19Names => GroupNames[18];
        public List<string> Group20Names => GroupNames[19];
        public List<string> Regions { get; set; } = new List<string>();
        public List<string> ProductTypes { get; set; } = new List<string>();
        public List<string> Applications { get; set; } = new List<string>();
        public List<string> MountingTypes { get; set; } = new List<string>();
        public List<string> LampTypes { get; set; } = new List<string>();
        public List<string> Sockets { get; set; } = new List<string>();
        public List<string> LightColours { get; set; } = new List<string>();
        public List<string> LightDistributions { get; set; } = new List<string>();
        public List<string> LightDistributionTypes { get; set; } = new List<string>();
        public List<string> Shapes { get; set; } = new List<string>();
        public List<string> Ip { get; set; } = new List<string>();
        public List<string> Ik { get; set; } = new List<string>();
        public List<string> Labels { get; set; } = new List<string>();

        /// <summary>The emergency properties present, with their display texts.</summary>
        public Dictionary<EmergencyLightingProperty, string> EmergencyLighting { get; set; } = new Dictionary<EmergencyLightingProperty, string>();

        public List<string> EmergencyPowerSupplies { get; set; } = new List<string>();
        public Range<double> TotalPower { get; set; } = new Range<double>();
        public Range<double> Efficacy { get; set; } = new Range<double>();
        public Range<double> TotalFlux { get; set; } = new Range<double>();
        public Range<double> ColorTemperatures { get; set; } = new Range<double>();

        /// <summary>The highest colour rendering index of the lamps.</summary>
        public int ColorRenderingIndex { get; set; }

        public Range<double> InstallationLength { get; set; } = new Range<double>();
        public Range<double> InstallationWidth { get; set; } = new Range<double>();
        public Range<double> InstallationDepth { get; set; } = new Range<double>();
        public Range<double> Length { get; set; } = new Range<double>();
        public Range<double> Width { get; set; } = new Range<double>();
        public Range<double> Height { get; set; } = new Range<double>();
    }
}
