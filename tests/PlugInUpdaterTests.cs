using System;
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

            var document = XDocument.Load(xmlFile);
            // The updater restarts the running program with its arguments, not with the library's path and its own path as an argument.
            Assert.NotEqual(typeof(PlugInUpdater).Assembly.Location, (string)document.Root.Element("CatalogueExecutablePath"));
            Assert.Equal(string.Join(" ", Environment.GetCommandLineArgs().Skip(1).Select(a => "\"" + a + "\"")), (string)document.Root.Element("CatalogueStartupArguments"));
            var entries = document.Descendants("Database").ToList();
            Assert.Equal(new[] { "Indoor", "Outdoor" }, entries.Select(e => (string)e.Element("UpdateLabel")));
            Assert.Equal(Path.Combine(Catalogues.Folder, "Outdoor", "Catalogue.dxb"), (string)entries[1].Element("DatabasePath"));
            Assert.EndsWith("/NorthwindLighting/Outdoor/CatalogueDatabaseUpdateIndex.bin", (string)entries[1].Element("CatalogueDatabaseUpdateIndexUrl"));
        }
    }
}
