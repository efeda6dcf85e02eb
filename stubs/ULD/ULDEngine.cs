// Stand-in for the host program's ULD engine (ULDEngine). The real ULD format belongs to the host and
// is not rebuilt: a ULD file here is plain XML of the luminaire and its photometries, with the light
// distribution files as base64. Sending into the HOST program's project is not rebuilt either:
// CreateULDAndSendToProject is a plain stand-in that writes the ULD into %TEMP%/HostProject, the
// folder standing for the host's project.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Structure
{
    public static class ULDEngine
    {
        /// <summary>The folder that stands for the host program's open project.</summary>
        public static string HostProjectFolder => Path.Combine(Path.GetTempPath(), "HostProject");

        /// <summary>
        /// True if the article has no photometry, or a lamp has no light distribution file content
        /// or no positive flux.
        /// </summary>
        public static bool HasArticleInvalidPhotometries(Article article)
        {
            return article.Photometries == null || article.Photometries.Count == 0
                || article.Photometries.Any(p => p.LdcFile?.BinaryContent == null || p.LdcFile.BinaryContent.Length == 0 || p.Flux <= 0);
        }

        /// <summary>Writes the article's ULD file to <paramref name="path"/>, indented when asked.</summary>
        public static void CreateULDAndSaveToFile(Article article, string path, bool indent)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);

            using (var writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = indent }))
                CreateULD(article).Save(writer);
        }

        /// <summary>Stand-in: writes the ULD as HostProject/&lt;name&gt;_&lt;number&gt;.uld and returns its path.</summary>
        public static string CreateULDAndSendToProject(Article article)
        {
            string name = (article.Name + "_" + article.Number).Replace(" ", "");
            name = new string(name.Where(c => !Path.GetInvalidFileNameChars().Contains(c) && "<>:\"/\\|?*".IndexOf(c) < 0).ToArray());
            string path = Path.Combine(HostProjectFolder, name + ".uld");
            CreateULDAndSaveToFile(article, path, true);
            return path;
        }

        private static XDocument CreateULD(Article article)
        {
            return new XDocument(
                new XElement("Uld",
                    new XElement("Luminaire",
                        new XAttribute("NodeId", article.NodeId),
                        new XAttribute("Name", article.Name ?? ""),
                        new XAttribute("Number", article.Number ?? ""),
                        new XElement("Description", article.Description),
                        article.Properties.Select(p => new XElement("Property", new XAttribute("Label", p.Key ?? ""), new XAttribute("Value", p.Value ?? ""))),
                        article.Photometries.Select(p => new XElement("Photometry",
                            new XAttribute("LampName", p.LampName ?? ""),
                            new XAttribute("Quantity", p.Quantity),
                            new XAttribute("Flux", p.Flux.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("Power", p.Power.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("ColorTemperature", p.ColorTemperature ?? ""),
                            new XAttribute("Cri", p.Cri),
                            new XElement("LdcFile",
                                new XAttribute("FileName", p.LdcFile?.FileName ?? ""),
                                p.LdcFile?.BinaryContent == null ? "" : Convert.ToBase64String(p.LdcFile.BinaryContent)))))));
        }
    }
}
