namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Anything a descriptor can lay out: a control, a model control, another descriptor, or a
    /// layout mark (next line, group).
    /// </summary>
    public interface IUiModelMember
    {
    }
}
