using System.Collections.Generic;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// Represents a group with an original article used for the merge
    /// </summary>
    public class MergedGroup
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The elements for the display as list view items
        /// </summary>
        public List<GroupElement> Elements { get; set; }
    }
}
