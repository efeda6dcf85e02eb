// Stand-in for the catalogue updater's XML library (Dial.Catalogues.Updater.Xml): the file that tells
// the catalogue updater program what to update. Format of this stand-in:
// <UpdateInformation>
//   <CatalogueExecutablePath/> <CatalogueStartupArguments/> <CatalogueUpdateInformationUrl/> <ErrorLogPath/>
//   <Databases>
//     <Database> <UpdateLabel/> <DatabasePath/> <UpdateFolderPath/> <CatalogueDatabaseUpdateIndexUrl/> </Database>
//   </Databases>
// </UpdateInformation>
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dial.Catalogues.Updater.Xml
{
    /// <summary>What the updater needs to update the catalogue and restart it.</summary>
    public class UpdateInformation
    {
        public string CatalogueExecutablePath { get; set; }
        public string CatalogueStartupArguments { get; set; }
        public string CatalogueUpdateInformationUrl { get; set; }
        public IEnumerable<DatabaseUpdateInformation> DatabaseUpdateInformation { get; set; }
        public string ErrorLogPath { get; set; }
    }

    /// <summary>One database to update.</summary>
    public class DatabaseUpdateInformation
    {
        public string CatalogueDatabaseUpdateIndexUrl { get; set; }
        public string DatabasePath { get; set; }
        public string UpdateLabel { get; set; }
        public string UpdateFolderPath { get; set; }
    }

    public class UpdateXmlBuilder
    {
        private readonly UpdateInformation _information;

        public UpdateXmlBuilder(UpdateInformation information)
        {
            _information = information;
        }

        /// <summary>Writes the XML file, replacing an existing one; the folder is created when missing.</summary>
        public void Create(string path)
        {
            var databases = (_information.DatabaseUpdateInformation ?? Enumerable.Empty<DatabaseUpdateInformation>())
                .Select(d => new XElement("Database",
                    new XElement("UpdateLabel", d.UpdateLabel ?? ""),
                    new XElement("DatabasePath", d.DatabasePath ?? ""),
                    new XElement("UpdateFolderPath", d.UpdateFolderPath ?? ""),
                    new XElement("CatalogueDatabaseUpdateIndexUrl", d.CatalogueDatabaseUpdateIndexUrl ?? "")));

            var document = new XDocument(new XElement("UpdateInformation",
                new XElement("CatalogueExecutablePath", _information.CatalogueExecutablePath ?? ""),
                new XElement("CatalogueStartupArguments", _information.CatalogueStartupArguments ?? ""),
                new XElement("CatalogueUpdateInformationUrl", _information.CatalogueUpdateInformationUrl ?? ""),
                new XElement("ErrorLogPath", _information.ErrorLogPath ?? ""),
                new XElement("Databases", databases)));

            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            document.Save(path);
        }
    }
}
