/*
 * Edit form for one RequestedDocumentGroup, built with a RequestedDocumentUiModelController in
 * edit mode and a RequestedDocumentUiModelDescriptor for its layout. Like the attachment form, it
 * centres itself unless given a rectangle and refreshes its controls on document state changes,
 * but it does not prompt for a file when shown.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Drawing;

namespace Fendezo.Muitine.IMdas
{
	public class RequestedDocumentUiModelForm : MuitineEditForm
	{
        public static RequestedDocumentUiModelForm GetForm(Rectangle rectangle)
        {
            return new RequestedDocumentUiModelForm(item => new RequestedDocumentUiModelDescriptor(item as RequestedDocumentUiModelController),
                                                    Lang.GetString("AtstovoDuomenys"), rectangle);
        }

        public RequestedDocumentUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter, string caption, Rectangle rectangle = default) : base(descriptorGetter)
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

		protected RequestedDocumentUiModelController controller { get => Controller as RequestedDocumentUiModelController; }

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			// The data source is cast with as, so a row of another type gives a controller with a
			// null data source.
			return new RequestedDocumentUiModelController(factory, dataSource as RequestedDocumentGroup) { IsEditMode = true };
		}

		public override void SetStyle(IUiForm form)
		{
			base.SetStyle(form);

			// An all-zero Rectangle, the default argument, counts as empty, so the form is
			// centred; otherwise it is placed against that control rectangle.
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

            ret.BackColor = System.Drawing.Color.White;

			return ret;
		}
    }

}
