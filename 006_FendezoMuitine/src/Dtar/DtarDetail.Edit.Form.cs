/*
 * Edit dialog for one DTAR detail row. It builds a detail controller in edit mode over the given
 * row, then a descriptor tied to that controller and initialized with the factory. An optional
 * rectangle decides where the window opens: an empty one centers the form, otherwise the form is
 * placed relative to it.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using System.Drawing;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailEditUiModelForm : MuitineEditForm
    {
        private Rectangle rectangle;

        /// <summary>
        /// A call with no arguments binds to this overload rather than the optional-parameter one,
        /// so the rectangle stays at its default, empty value.
        /// </summary>
        public DtarDetailEditUiModelForm() : base(null)
        {
        }


        public DtarDetailEditUiModelForm(Rectangle rectangle = default) : base(null)
        {
            this.rectangle = rectangle;
        }


        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {

            return new DtarDetailUiModelController(factory, dataSource)
            {

                IsEditMode = true
            };

        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {

            // The as cast gives null if Controller is any type other than
            // DtarDetailUiModelController.
            var dataDescriptor = new DtarDetailUiModelDescriptor(this.Controller as DtarDetailUiModelController);
            dataDescriptor.Initialize(this.Factory);

            return dataDescriptor;
        }

        public override IUiControl GetControl()
        {
            // Placement is applied here as well as in SetStyle, using the same stored rectangle.
            var form = (IUiForm)base.GetControl();
            form.AdjustLocationByControlRectangle(rectangle);
            return form;
        }
        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);

            // An empty rectangle is the default value and means there is no anchor, so the form
            // centers itself instead of being placed.
            if (rectangle.IsEmpty)
                form.AutoCenter = true;
            else
            {
                form.AutoCenter = false;
                form.AdjustLocationByControlRectangle(rectangle);
            }

            form.UiBorderStyle = UiBorderStyle.Fine;

        }

        public override void OnFormShown()
        {
            base.OnFormShown();
        }
    }
}
