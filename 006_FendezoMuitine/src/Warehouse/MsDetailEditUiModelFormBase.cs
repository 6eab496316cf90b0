/*
 * An edit form that places itself relative to a rectangle supplied at construction, or centers
 * itself when the rectangle is empty, and always draws a solid border. When initialized with a
 * controller whose row is a MuitineDocumentHead, it also switches that head into validation mode.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using System.Drawing;

namespace Fendezo.Muitine.Warehouse
{
    public class MsDetailEditUiModelFormBase : MuitineEditForm
    {
        /// <summary>
        /// Stays empty when the parameterless constructor is used, and SetStyle then centers the
        /// form.
        /// </summary>
        private Rectangle rectangle;

        public MsDetailEditUiModelFormBase() : base() { }

        public MsDetailEditUiModelFormBase(Rectangle rectangle = default(Rectangle)) : base()
        {
            this.rectangle = rectangle;
        }

        public override IUiControl GetControl()
        {
            // The cast assumes the base control is an IUiForm; the form is positioned from the
            // stored rectangle before it is returned.
            IUiForm form = (IUiForm)base.GetControl();
            form.AdjustLocationByControlRectangle(rectangle);

            return form;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            // An empty rectangle means there is no anchor, so the form centers itself. Otherwise
            // auto-centering is switched off so it does not override the explicit location.
            if (rectangle.IsEmpty)
            {
                form.AutoCenter = true;
            }
            else
            {
                form.AutoCenter = false;
                form.AdjustLocationByControlRectangle(rectangle);
            }
            form.UiBorderStyle = UiBorderStyle.Solid;
        }

        public override void Initialize(IUiModelController controller, bool isFromBase = false)
        {
            base.Initialize(controller, isFromBase);
            // Only a row of type MuitineDocumentHead is affected; any other row type is left
            // unchanged.
            if (controller.OrmDataRow is MuitineDocumentHead documentHead)
                documentHead.IsValidationMode = true;
        }
    }
}
