using System;
using Dial.Catalogues.UpdateDetection;
using Structure;

namespace Dial.PlugIns.Standard.Offline.Updater
{
    /// <summary>
    /// Reads the metadata information from the search table database (DBAccess module).
    /// </summary>
    public class DbaMetadataReader : IDatabaseMetadataReader
    {
        /// <summary>
        /// Reader for the DBAccess module
        /// </summary>
        private readonly DBA _dba;

        public DbaMetadataReader(DBA dba)
        {
            _dba = dba;
        }

        /// <summary>
        /// Reads the timestamp.
        /// </summary>
        public long GetTimestamp()
        {
            // The connection is closed after every read, so a later call depends on this check to
            // reopen it.
            if (_dba.State == DBAReturnState.DB_NOT_OPEN)
            {
                _dba.OpenDBConnection();
            }

            long result = Convert.ToInt64(_dba.GetDatabaseStatus("DBTimestamp", false));
            _dba.CloseDBConnection();
            return result;
        }
    }
}
