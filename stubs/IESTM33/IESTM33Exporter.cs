// Stand-in for the IES TM-33 export library (Dial.IESTM33): writes one IES TM-33-like XML file per
// lamp of a luminaire. A plain stand-in: the elements are a plain subset, not the full TM-33 schema,
// and the light distribution file is embedded, not converted.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Structure;

namespace Dial.IESTM33.Parsing
{
    public class IESTM33Exporter
    {
        private static readonly char[] InvalidFileNameChars =
            Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }).Distinct().ToArray();

        private readonly DBA _dba;

        public IESTM33Exporter(DBA dba)
        {
            _dba = dba;
        }

        /// <summary>
        /// Writes one XML file a lamp into <paramref name="folder"/>. The name is the pattern with
        /// &lt;Article_Name&gt;, &lt;Article_Number&gt; and &lt;Lamp_Name&gt; replaced and the characters
        /// invalid in file names removed; a repeated name gets " (2)", " (3)"… Returns the paths written.
        /// </summary>
        public List<string> ExportIESTM33s(Article article, string folder, string namingPattern)
        {
            var written = new List<string>();
            Directory.CreateDirectory(folder);

            foreach (var photometry in article.Photometries)
            {
                string name = namingPattern
                    .Replace("<Article_Name>", article.Name ?? "")
                    .Replace("<Article_Number>", article.Number ?? "")
                    .Replace("<Lamp_Name>", photometry.LampName ?? "");
                name = new string(name.Where(c => !InvalidFileNameChars.Contains(c)).ToArray()).Trim();

                string path = Path.Combine(folder, name + ".xml");
                for (int i = 2; written.Contains(path); i++)
                    path = Path.Combine(folder, name + " (" + i + ").xml");

                CreateDocument(article, photometry).Save(path);
                written.Add(path);
            }

            return written;
        }

        private XDocument CreateDocument(Article article, Photometry photometry)
        {
            var ldcFile = photometry.LdcFile;
            // A file read without content is read again from the catalogue.
            if (ldcFile != null && ldcFile.BinaryContent == null && ldcFile.NodeId > 0)
                ldcFile = _dba.GetFile(ldcFile.NodeId, true, false) ?? ldcFile;

            return new XDocument(
                new XElement("IESTM33",
                    new XElement("Header",
                        new XElement("CatalogNumber", article.Number),
                        new XElement("Description", article.Name),
                        new XElement("Comments", article.Description)),
                    new XElement("Luminaire",
                        new XElement("Name", article.Name),
                        new XElement("Number", article.Number)),
                    new XElement("Emitter",
                        new XElement("Description", photometry.LampName),
                        new XElement("Quantity", photometry.Quantity),
                        new XElement("RatedLumens", photometry.Flux.ToString(CultureInfo.InvariantCulture)),
                        new XElement("InputWattage", photometry.Power.ToString(CultureInfo.InvariantCulture)),
                        new XElement("CCT", photometry.ColorTemperature),
                        new XElement("ColorRendering", new XElement("Ra", photometry.Cri))),
                    new XElement("IntensityDistribution",
                        new XElement("FileName", ldcFile?.FileName),
                        ldcFile?.BinaryContent == null ? null
                            : new XElement("Data", new XAttribute("Encoding", "base64"), System.Convert.ToBase64String(ldcFile.BinaryContent)))));
        }
    }
}
