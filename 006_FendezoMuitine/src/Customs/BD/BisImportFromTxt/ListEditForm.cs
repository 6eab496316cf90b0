using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// A window with one grid that edits the rows of its controller's list.
    /// </summary>
    public class ListEditForm : UiModelForm
    {
        public ListEditForm()
        {
            UiFormStyle = UiFormStyle.Form;
            CloseOnEscape = true;
        }

        /// <summary>
        /// The window shows no accept/cancel buttons; the rows are changed in place.
        /// </summary>
        public bool HideCommandsPannel { get; set; }

        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            var controller = Controller as ListEditUiModelController;
            if (controller?.List == null)
                return form;
            var descriptor = new ListEditUiModelListDescriptor(controller.List, controller.IsEditMode);
            descriptor.Initialize(Factory);
            var list = descriptor.GetControl();
            list.UiDockStyle = UiDockStyle.Fill;
            form.AddControl(list);
            return form;
        }
    }
}
