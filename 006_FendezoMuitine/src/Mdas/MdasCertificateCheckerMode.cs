namespace Fendezo.Muitine.Mdas
{
    /// <summary>
    /// What an MdasCertificateChecker run does.
    /// </summary>
    public enum MdasCertificateCheckerMode
    {
        Check,
        Register,
        ImportOldCertificate,
        FindAll,
        AttachByThumbprintFromStorage
    }
}
