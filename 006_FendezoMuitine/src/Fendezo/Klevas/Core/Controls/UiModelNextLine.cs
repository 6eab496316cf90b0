namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Layout mark: the next control added to a descriptor starts a new row.
    /// </summary>
    public class UiModelNextLine : IUiModelMember
    {
    }
}
