namespace Fendezo.Muitine.Dtar.ExternalImport
{
    /// <summary>
    /// Load writes the shipments the outside system gives that the register does not hold yet.
    /// </summary>
    public enum DtarExternalImportEngineMode
    {
        Load
    }
}
