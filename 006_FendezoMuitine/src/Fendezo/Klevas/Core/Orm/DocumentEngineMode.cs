namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// The purpose a row is loaded or created for.
    /// </summary>
    public enum DocumentEngineMode
    {
        Default = 0,
        New,
        Insert,
        Update,
        Edit,
        EditForce,
        View,
        ViewMode,
        Read,
        Live,
        Search,
        Return,
        Document,
        Copy,
        CopyFromStored,
        Clone,
        CloneRecord,
        PackageAddNew,
        MDF,
        ON_RELAY,
        REPEAT_BY_PMF,
        NoAssertNoCleanLogCapture,
        clean
    }
}
