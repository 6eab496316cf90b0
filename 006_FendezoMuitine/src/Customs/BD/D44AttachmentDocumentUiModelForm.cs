/*
 * Builds the edit form for a D44 attachment, optionally placed next to a given screen rectangle.
 * GetForm supplies a descriptor factory that casts the controller back to
 * D44AttachedDocumentUiModelController. GetController wraps the attachment row in that controller
 * in edit mode. After the form loads, every document state change refreshes the controls. SetStyle
 * chooses centring or rectangle-relative placement.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.Bd;

using static Fendezo.Klevas.Lang;
using System;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.Bd
{
    public class D44AttachmentDocumentUiModelForm: MuitineEditForm
    {
        private Rectangle rectangle;
        public static D44AttachmentDocumentUiModelForm GetForm(Rectangle rectangle)
        {
            return new D44AttachmentDocumentUiModelForm(item => new D44AttachmentDocumentUiModelDescriptor(item as D44AttachedDocumentUiModelController), GetString("AtstovoDuomenys"), rectangle);
        }
        public D44AttachmentDocumentUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter,  string caption, Rectangle rectangle = new Rectangle()) : base(descriptorGetter)
        {
            UiFormStyle = UiFormStyle.SingleContainer;
            this.rectangle = rectangle;

        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            // The handler is attached only after the base load has run. Each later state change
            // calls Update(false), while the first refresh below passes true.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false); 
            ControlsDispatcher.Update(true);
        }

        /// <summary>
        /// The cast yields null when the current Controller is of another type.
        /// </summary>
        protected D44AttachedDocumentUiModelController controller => Controller as D44AttachedDocumentUiModelController;
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var itemController = new D44AttachedDocumentUiModelController(factory, dataSource as BD.Goods.D44.D44Attachment);
            itemController.IsEditMode = true;
            return itemController;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            // A default-constructed Rectangle is empty, so a caller that passes no rectangle gets
            // a centred form.
            if (rectangle.IsEmpty)
                form.AutoCenter = true;
            else
            {
                form.AutoCenter = false;
                form.AdjustLocationByControlRectangle(rectangle);
            }
            form.UiBorderStyle = UiBorderStyle.FixedSingle;

        }

        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            control.BackColor = Color.White;
            return control;
        }
    }
}
