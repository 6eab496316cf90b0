namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A captioned input of a controller: the caption, the bound editor and the control shown on
    /// the form.
    /// </summary>
    public interface IUiModelControl : IUiModelMember
    {
        string Name { get; }

        string Caption { get; set; }

        bool HasCaption { get; set; }

        IUiBindableControl Control { get; }

        IUiBindableControl Edit { get; }

        IUiControl View { get; }

        int Width { get; set; }

        int MaxLength { get; set; }

        object Value { get; set; }

        bool IsEditMode { get; set; }

        void SetBinding(object bindingObject, string bindingMember);

        void UpdateBinding();

        void WriteBinding();
    }
}
