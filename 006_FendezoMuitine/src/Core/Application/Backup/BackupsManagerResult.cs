using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Document;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Application.Backup
{
    /// <summary>
    /// What a backups manager run gave: the backups listed, or the backup made, and whether it
    /// succeeded.
    /// </summary>
    public class BackupsManagerResult
    {
        public ValidationStatus Status { get; set; } = ValidationStatus.OK;

        public List<BackupFileInfo> List { get; set; } = new List<BackupFileInfo>();

        public BackupFileInfo FileInfo { get; set; }
    }
}
