namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Describes which controls of a controller a form shows and where; GetControl builds them.
    /// </summary>
    public interface IUiModelDescriptor : IUiModelMember
    {
        IUiModelController Controller { get; }

        Factory Factory { get; }

        UiDockStyle UiDockStyle { get; set; }

        void Initialize(Factory factory);

        IUiControl GetControl();
    }
}
