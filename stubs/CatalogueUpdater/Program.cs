// Stand-in for the catalogue updater program that the plug-in starts as
// "Updater/CatalogueUpdater.exe -xml <file>". This is a PLAIN stand-in: it reads the update XML
// (written by Dial.Catalogues.Updater.Xml.UpdateXmlBuilder) and lists what it would update; it
// downloads nothing and never deletes or changes a catalogue.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CatalogueUpdater
{
    public static class Program
    {
        /// <summary>Exit code 0 on success, 1 for a missing argument, 2 for an unreadable file.</summary>
        public static int Main(string[] args)
        {
            int index = Array.FindIndex(args, a => string.Equals(a, "-xml", StringComparison.OrdinalIgnoreCase));
            if (index < 0 || index + 1 >= args.Length)
            {
                Console.Error.WriteLine("Usage: CatalogueUpdater -xml <update information file>");
                return 1;
            }

            XElement root;
            try
            {
                // Loaded from a stream, since a path given as string is read as a URI.
                using (var stream = File.OpenRead(args[index + 1]))
                {
                    root = XDocument.Load(stream).Root;
                }
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("Can't read " + args[index + 1] + ": " + exception.Message);
                return 2;
            }

            Console.WriteLine("Catalogue: " + (string)root.Element("CatalogueExecutablePath"));
            Console.WriteLine("Catalogue update information: " + (string)root.Element("CatalogueUpdateInformationUrl"));
            var databases = root.Element("Databases")?.Elements("Database").ToList();
            foreach (var database in databases ?? Enumerable.Empty<XElement>())
            {
                Console.WriteLine($"Would update database \"{(string)database.Element("UpdateLabel")}\" at {(string)database.Element("DatabasePath")}"
                                  + $" from {(string)database.Element("CatalogueDatabaseUpdateIndexUrl")}");
            }
            Console.WriteLine($"{databases?.Count ?? 0} database(s); nothing was changed (stand-in updater).");
            return 0;
        }
    }
}
