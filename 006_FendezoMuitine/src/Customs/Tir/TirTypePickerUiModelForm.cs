/*
 * Shows a picker form for choosing the document blank before data entry. The form builds an
 * edit-mode controller and renames the accept button. The descriptor lays out a caption, the type
 * picker, a template checkbox and three indented remark lines in navy.
 */
using Fendezo.Muitine.Core.Controls.Forms;
using System;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System.Threading.Tasks;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Tir

{
	using Lang = Fendezo.Klevas.Lang;

	public class TirTypePickerUiModelForm : MuitineEditForm
	{
		/// <summary>
		/// The descriptor factory casts with as, so a controller of another type reaches the
		/// descriptor as null.
		/// </summary>
		public TirTypePickerUiModelForm() : base((controller) => new TirTypePickerUiModelDescriptor(controller as TirDocumentUiModelController))
        {
			UiFormStyle = UiFormStyle.SingleShow;
			Text = Lang.GetString("TirBlank");
		}

		protected override IUiModelController GetController(
			Factory factory,
			OrmEntityRowCore dataSource) => new TirDocumentUiModelController(factory, dataSource as TirDocument) { IsEditMode = true };
		protected override async Task AcceptAction()
		{
			// Accepting does no extra work here; the task is already complete.
			await Task.CompletedTask;
		}

		protected override IUiContainer GetCommandsContainer()
		{
			var container = base.GetCommandsContainer();
			// The accept button is renamed only if the base container created one.
			if (AcceptButton != null) AcceptButton.Text = Lang.GetString("Testi");

			return container;
		}
	}

	public class TirTypePickerUiModelDescriptor : UiModelDescriptor<TirDocumentUiModelController>
	{
		public TirTypePickerUiModelDescriptor(TirDocumentUiModelController controller) : base(controller)
		{ }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			Add(controller.GetDocumentCaption(Lang.GetString("PickBlankForDataFilling"), 9, 383))
				.Add(new UiModelNextLine());
			Add(controller.TirTypePicker)
				.Add(new UiModelGroupSimple());
			Add(controller.AskTemplateCheckBox);
			Add(new UiModelGroupSeparator());
			Add(GetRemarkControl(Lang.GetString("TirTypePickerRemark1"), 8, 346))
				.Add(new UiModelNextLine());
			// The leading spaces indent the second and third remarks under the first. Widths 311
			// and 173 are narrower than the 346 used for the first remark.
			Add(GetRemarkControl("               " + Lang.GetString("TirTypePickerRemark2"), 8, 311))
				.Add(new UiModelNextLine());
			Add(GetRemarkControl("               " + Lang.GetString("TirTypePickerRemark3"), 8, 173))
				.Add(new UiModelNextLine());

		}

		public IUiControl GetRemarkControl(string text, int fontSize, int width)
		{
			var control = controller.GetDocumentCaption(text, fontSize, width);
			// RGB(0, 0, 128) is navy, which sets the remarks apart from the caption.
			control.ForeColor = Color.FromArgb(0, 0, 128);
			return control;
		}
	
	}
}
