using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Updater;
using Xunit;

namespace Dial.PlugIns.Standard.Offline.Tests
{
    public class PlugInUpdaterTests
    {
        [Fact]
        public void WritesTheUpdateInformationWithAnEntryForEachDatabase()
        {
            var databases = new List<SearchTableLocationInformation> { Catalogues.Database("Indoor"), Catalogues.Database("Outdoor") };
            var updater = new PlugInUpdater(Catalogues.Logging, DatabaseAccess.GetInstance(), databases, "NorthwindLighting");
            var xmlFile = Path.Combine(Path.GetTempPath(), "NorthwindLighting_UpdateInfo.xml");
            File.Delete(xmlFile);

            try
            {
                updater.UpdateAll();
            }
            catch (Win32Exception)
            {
                // The updater program is not beside the test runner; the XML is written before it is started.
            }

            var entries = XDocument.Load(xmlFile).Descendants("Database").ToList();
            Assert.Equal(new[] { "Indoor", "Outdoor" }, entries.Select(e => (string)e.Element("UpdateLabel")));
            Assert.Equal(Path.Combine(Catalogues.Folder, "Outdoor", "Catalogue.dxb"), (string)entries[1].Element("DatabasePath"));
            Assert.EndsWith("/NorthwindLighting/Outdoor/CatalogueDatabaseUpdateIndex.bin", (string)entries[1].Element("CatalogueDatabaseUpdateIndexUrl"));
        }
    }
}
