/*
 * Edits a shipment head in a form. GetController wraps the row in an edit-mode
 * DtarHeadUiModelController, and GetDataDescriptor builds a DtarHeadUiModelDescriptor on the
 * form's Factory. SetStyle either centres the window or places it from a rectangle given at
 * construction.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Dtar;
using System.Drawing;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Edit dialog of a DTAR shipment head, optionally placed beside a given screen rectangle.
    /// </summary>
    public class DtarHeadEditUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// With the parameterless constructor this stays Rectangle.Empty, which SetStyle reads as a
        /// request to centre.
        /// </summary>
        private Rectangle rectangle;

        public DtarHeadEditUiModelForm() : base(null)
        {
        }

        public DtarHeadEditUiModelForm(Rectangle rectangle) : base(null)
        {
            this.rectangle = rectangle;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new DtarHeadUiModelController(factory, dataSource)
            {
                IsEditMode = true
            };
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var dataDescriptor = new DtarHeadUiModelDescriptor(Controller);
            dataDescriptor.Initialize(Factory);
            return dataDescriptor;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            // IsEmpty is true only when position and size are all zero, so any other rectangle
            // switches to placement beside it.
            if (rectangle.IsEmpty)
                form.AutoCenter = true;
            else
            {
                form.AutoCenter = false;
                form.AdjustLocationByControlRectangle(rectangle);
            }
        }
    }
}
