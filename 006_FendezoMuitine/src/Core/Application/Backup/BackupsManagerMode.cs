namespace Fendezo.Muitine.Core.Application.Backup
{
    /// <summary>
    /// What the next run of a backups manager does.
    /// </summary>
    public enum BackupsManagerMode
    {
        GetBackupFileInfo,
        Create,
        Restore,
        Delete,
        Download,
        Upload
    }
}
