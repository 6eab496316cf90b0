namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// What a run of the current documents manager does.
    /// </summary>
    public enum CurrentMuitineDocumentsManagerMode
    {
        Initialize,
        Editing,
        Update,
        Close,
        CloseAndClear,
        CloseColdAll,
        AttachCurrentBd
    }
}
