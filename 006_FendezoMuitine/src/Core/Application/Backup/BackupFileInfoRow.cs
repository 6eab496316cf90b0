/*
 * Exposes a backup file's name, time and size as an ORM row by reading each value through the
 * wrapped backup object. The setters do nothing, so assigning a column never changes the row.
 */
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Orm;
using System;

namespace Fendezo.Muitine.Core.Application.Backup {
    public class BackupFileInfoRow : OrmEntityRow {

        public BackupFileInfoRow() {
        }

        public BackupFileInfoRow(BackupFileInfo backupInfo) {
            BackupInfo = backupInfo;
        }

        public string Name {
            get { return BackupInfo?.Name; }
            set { }
        }

        public DateTime? Time {
            get { return BackupInfo?.Time; }
            set { }
        }

        public long Size {
            // With no wrapped object the null-conditional gives null, so the size reads as 0
            // rather than failing.
            get { return (BackupInfo?.Size) ?? 0; }
            set { }
        }

        public BackupFileInfo BackupInfo { get; }
    }
}
