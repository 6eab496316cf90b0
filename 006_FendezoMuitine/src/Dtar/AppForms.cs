namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Results of the program's dialogs as numbers (UiDialogResult values).
    /// </summary>
    public enum AppForms
    {
        cancel_ = 2
    }
}
