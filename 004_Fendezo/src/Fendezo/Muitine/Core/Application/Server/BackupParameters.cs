/*
 * Holds backup settings. The start time is exposed to serializers only as a string, while the
 * TimeSpan behind it and the derived automatic folder are excluded from both XML and JSON.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class BackupParameters
    {
        public const string AUTOMATIC_BACKUP_FOLDER = "auto";
        public bool IsAutomaticBackup { get; set; }
        /// <summary>
        /// The getter prints the TimeSpan, so 2h30m gives "02:30:00". A null TimeSpan gives an
        /// empty string.
        /// </summary>
        public string BackupStartTime
        {
            get { return BackupStartTimeSpan.ToString(); }
            // A blank or unparsable value becomes TimeSpan.Zero, never null. For example, "02:30"
            // becomes 2 hours 30 minutes and "abc" becomes zero.
            set
            {
                try
                {
                    BackupStartTimeSpan = string.IsNullOrWhiteSpace(value) ? TimeSpan.Zero : 
                        TimeSpan.TryParse(value, out var date) ? date : TimeSpan.Zero;
                }
                catch 
                {
                    BackupStartTimeSpan = TimeSpan.Zero;
                }
            }
        }

        [XmlIgnore, JsonIgnore]
        public TimeSpan? BackupStartTimeSpan { get; set; }

        public string BackupLocation { get; set; }
        public bool ExcludeEmvData { get; set; }
        public bool BackupUseShareLogin { get; set; }
        public string BackupShareDomain { get; set; }
        public string BackupShareUser { get; set; }
        public string BackupSharePassword { get; set; }

        [XmlIgnore, JsonIgnore]
        public string AutomaticBackupLocation => System.IO.Path.Combine(BackupLocation ?? "", AUTOMATIC_BACKUP_FOLDER);

        public string LastAutoBackupError { get; set; }
    }
}
