namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Layout mark: the controls added after it form a new group, set apart from the previous one
    /// by an empty gap; its rows are aligned on their own columns.
    /// </summary>
    public class UiModelGroupSimple : IUiModelMember
    {
    }
}
