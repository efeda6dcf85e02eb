// Stand-in for the catalogue database library's luminaire (Structure.Article): one luminaire of
// Catalogue.dxb with its photometry, as DBA.GetLuminaireUsingFileCache returns it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Structure
{
    public class Article : ICloneable
    {
        public int NodeId { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public int PictureId { get; set; }

        /// <summary>The names of the article's Group1 and Group2 elements, for the data sheet.</summary>
        public string Group1 { get; set; }
        public string Group2 { get; set; }

        /// <summary>Technical data by label, in catalogue order, for the data sheet.</summary>
        public List<KeyValuePair<string, string>> Properties { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>One entry a lamp (equipment) with its light distribution file.</summary>
        public List<Photometry> Photometries { get; set; } = new List<Photometry>();

        public object Clone()
        {
            var clone = (Article)MemberwiseClone();
            clone.Properties = new List<KeyValuePair<string, string>>(Properties);
            clone.Photometries = Photometries.Select(p => (Photometry)p.Clone()).ToList();
            return clone;
        }
    }

    /// <summary>A lamp of a luminaire and its measured light distribution.</summary>
    public class Photometry : ICloneable
    {
        public string LampName { get; set; }
        public int Quantity { get; set; }
        public double Flux { get; set; }
        public double Power { get; set; }
        public string ColorTemperature { get; set; }
        public int Cri { get; set; }

        /// <summary>The light distribution file (node id, file name and content).</summary>
        public File LdcFile { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>A file of the catalogue: picture, reduced picture or light distribution file.</summary>
    public class File
    {
        public int NodeId { get; set; }
        public string FileName { get; set; }
        public byte[] BinaryContent { get; set; }
    }
}
