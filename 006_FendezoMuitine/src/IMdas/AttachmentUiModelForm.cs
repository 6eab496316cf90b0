/*
 * Edit form for one AttachmentGroup, built with an AttachmentUiModelController in edit mode and an
 * AttachmentUiModelDescriptor for its layout. It centres itself unless given a rectangle to sit
 * beside, and updates its controls whenever the document state changes. When shown with no file
 * attached, it opens the file picker right away.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Drawing;
using System.Security.Policy;
using System.Text;

namespace Fendezo.Muitine.IMdas
{
	public class AttachmentUiModelForm : MuitineEditForm
	{
        public static AttachmentUiModelForm GetForm(Rectangle rectangle)
        {
            // The descriptor factory casts the controller that GetController creates for this
            // form.
            return new AttachmentUiModelForm(item => new AttachmentUiModelDescriptor(item as AttachmentUiModelController),
                                   Lang.GetString("AtstovoDuomenys"), rectangle);
        }

        public AttachmentUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter, string caption, Rectangle rectangle = default) : base(descriptorGetter)
        {
			UiFormStyle = UiFormStyle.TitleBarAndBorders;
			this.rectangle = rectangle;
		}

        public override void OnAfterFormLoad()
        {
			base.OnAfterFormLoad();
			// Every later state change reruns the dispatcher; Update(true) runs it once right
			// after load.
			controller.DocumentStateChanged += (object sender, EventArgs e) => ControlsDispatcher.Update();
			ControlsDispatcher.Update(true);
		}

		private Rectangle rectangle;

		protected AttachmentUiModelController controller { get => Controller as AttachmentUiModelController; }

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			return new AttachmentUiModelController(factory, dataSource as AttachmentGroup) { IsEditMode = true };
		}

		public override void SetStyle(IUiForm form)
		{
			base.SetStyle(form);

			// The default argument is an all-zero Rectangle, which counts as empty, so a form made
			// without a rectangle is centred.
			if (rectangle.IsEmpty)
				form.AutoCenter = true;
			else
			{
				form.AutoCenter = false;
				form.AdjustLocationByControlRectangle(rectangle);
			}

			form.UiBorderStyle = UiBorderStyle.Fixed;
		}

		public override IUiControl GetControl()
		{
			var ret = base.GetControl();

            ret.BackColor = Color.White;

			return ret;
		}

        public override void OnFormShown()
        {
			base.OnFormShown();

			// JEIGU FAILAS NEPRISKIRTAS, TAI REIKIA PAPRASYTI PRISKIRTI
			if (!controller.DataSource.IsFileAttached)
			{
				// AttachFileModel exists here only because the descriptor read AttachFileContainer
				// while laying out the form.
				controller.AttachFileModel.OnAttachTemplate(this, new EventArgs());
				// The record is marked changed whether or not a file was picked in the dialog.
				controller.DataSource.IsChanged = true;
            }

        }
    }

}
