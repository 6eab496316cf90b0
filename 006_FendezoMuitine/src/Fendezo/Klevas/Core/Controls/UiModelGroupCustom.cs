namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A group made of one ready control, placed on its own below the previous group. A resizable
    /// group follows the size of the form.
    /// </summary>
    public class UiModelGroupCustom : IUiModelMember
    {
        public UiModelGroupCustom(IUiControl control)
        {
            Control = control;
        }

        public IUiControl Control { get; private set; }

        public bool Resizable { get; set; }
    }
}
