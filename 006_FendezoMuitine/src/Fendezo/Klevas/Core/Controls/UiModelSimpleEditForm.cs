namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A dialog that edits one row: the data descriptor's controls over save and cancel buttons;
    /// Escape cancels it.
    /// </summary>
    public class UiModelSimpleEditForm : UiModelDataForm
    {
        public UiModelSimpleEditForm()
        {
            UiFormStyle = UiFormStyle.Dialog;
            CloseOnEscape = true;
        }
    }
}
