using System;
using System.Collections.Specialized;

namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// Handles configuration source url failover.
    /// </summary>
    public class Failover
    {
        // This is a limitation in the config scripts that cannot be exceeded
        private const int c_MaximumNumOfPaths = 5;

        // Webservices can fail over to backup paths that are explicitly specified.
        private System.Collections.Specialized.StringCollection backupPaths;

        public Failover()
        {
            backupPaths = new System.Collections.Specialized.StringCollection();
        }

        /// <summary>
        /// Get or sets all the backup paths. Backup path are trimmed. Null paths are ignored. Copy operation
        /// stop when reaching the MaximumNumOfPaths.
        /// </summary>
        public StringCollection BackupPaths
        {
            get
            {
                return backupPaths;
            }
            set
            {
                // Clearing first means a null value leaves the list empty before the
                // NullReferenceException is thrown.
                this.backupPaths.Clear();

                // Only the first five entries are examined, so blank ones among them reduce the
                // total; with 7 entries and 2 blank in the first 5, 3 are kept.
                int count = Math.Min(value.Count, this.MaximumNumOfPaths);

                for (int i = 0; i < count; i++)
                {
                    if (value[i] != null && value[i].Trim().Length > 0)
                    {
                        this.backupPaths.Add(value[i].Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Maximum number of backup paths. This is a limitation in the config scripts that cannot be exceeded.
        /// </summary>
        public int MaximumNumOfPaths
        {
            get
            {
                return c_MaximumNumOfPaths;
            }
        }
    }
}
