using Dial.Catalogues.UpdateDetection;

namespace Dial.PlugIns.Standard.Offline.Updater
{
    /// <summary>
    /// Will simply return 0 for if the timestamp is requested. Used, if no database update url has been passed to the <see cref="UriBasedUpdateDetector"/>
    /// </summary>
    public class NullMetadataReader : IDatabaseMetadataReader
    {
        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        public long GetTimestamp()
        {
            // A constant 0 means the local database timestamp never changes.
            return 0;
        }
    }
}
