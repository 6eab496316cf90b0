namespace Fendezo.Muitine.IMdas.Hx.HxImport
{
    /// <summary>
    /// What an HxEngine run does: Load and Import write the declarations the data source holds into
    /// the archive, OpenAndSave opens each archived declaration and saves it again.
    /// </summary>
    public enum HxEngineMode
    {
        Load,
        Import,
        OpenAndSave
    }
}
