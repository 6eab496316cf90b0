namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Layout mark: like UiModelGroupSeparator, with the gradient separator as the heading.
    /// </summary>
    public class UiModelGradientGroupSeparator : UiModelGroupSeparator
    {
        public UiModelGradientGroupSeparator()
        {
        }

        public UiModelGradientGroupSeparator(string caption) : base(caption)
        {
        }
    }
}
