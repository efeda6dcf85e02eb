/*
 * Loads the sample catalogues from a Catalogues folder beside the test binaries into the
 * process-wide DatabaseAccess instance, either one alone or Indoor and Outdoor together. Every
 * load reinitializes that same instance, so each call replaces what an earlier test loaded. The
 * same logging and language controllers are reused for all loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Xunit;

// DatabaseAccess is one instance for the whole process, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dial.PlugIns.Standard.Offline.Tests
{
    /// <summary>
    /// The sample catalogues from stubs/Catalogues, copied beside the tests, loaded as the program loads them.
    /// </summary>
    internal static class Catalogues
    {
        public static readonly LoggingController Logging = new LoggingController();
        /// <summary>
        /// Supports only LCID 2057 and is given an empty argument array.
        /// </summary>
        public static readonly LanguageController Language = new LanguageController(new List<int> { 2057 }, new string[0]);

        public static string Folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Catalogues");

        /// <summary>
        /// The label is used as the folder name and the internal name, so the search table is
        /// expected at Catalogues/&lt;label&gt;/SearchTable.xml.
        /// </summary>
        public static SearchTableLocationInformation Database(string label)
        {
            return new SearchTableLocationInformation
            {
                SearchTablePath = Path.Combine(Folder, label, "SearchTable.xml"),
                DatabaseLabel = label,
                DatabaseInternalName = label
            };
        }

        public static DatabaseAccess LoadSingle(string label)
        {
            var databaseAccess = DatabaseAccess.GetInstance();
            databaseAccess.InitializeSingleDatabaseAccess(Database(label), Logging, Language);
            return databaseAccess;
        }

        /// <summary>
        /// Indoor is listed first. The argument names which of the two databases supplies the
        /// manufacturer information.
        /// </summary>
        public static DatabaseAccess LoadBoth(string databaseForManufacturerInfo)
        {
            var databaseAccess = DatabaseAccess.GetInstance();
            databaseAccess.InitializeMultiDatabaseAccess(new List<SearchTableLocationInformation> { Database("Indoor"), Database("Outdoor") }, Logging, Language, databaseForManufacturerInfo);
            return databaseAccess;
        }
    }
}
