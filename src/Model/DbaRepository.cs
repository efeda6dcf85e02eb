using Dial.Catalogues.Updater.Xml;
using Dial.PlugIns.Standard.Offline.Controller;
using Structure;

namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// Contains all information about a loaded search table database.
    /// </summary>
    public class DbaRepository
    {
        /// <summary>
        /// Label of the database
        /// </summary>
        public string DatabaseLabel { get; set; }

        /// <summary>
        /// Access objects for the Search Table Database and Catalogue Database
        /// </summary>
        public DBA Dba { get; set; }
        
        /// <summary>
        /// Indicates, if reduced images are used for this database.
        /// </summary>
        public bool UseReducedImages { get; set; }
    }
}
