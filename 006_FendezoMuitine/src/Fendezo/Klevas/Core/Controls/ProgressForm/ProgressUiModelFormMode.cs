namespace Fendezo.Klevas.Core.Controls.ProgressForm
{
    /// <summary>
    /// How the progress form of a data task looks.
    /// </summary>
    public enum ProgressUiModelFormMode
    {
        SimpleProgress,
        Progress,
        CeasableProgress,
        NonCancelable,
        Maximized,
        SaveFileRun
    }
}
