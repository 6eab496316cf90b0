using System;
using System.IO;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports.Office;

namespace Fendezo.Framework.Core.Reports.Office
{
	/// <summary>
	/// The controller of a document template in a list of templates: its title and the print of
	/// the template (RunReport).
	/// </summary>
	public class ReportTemplateItemUiModelController : UiModelController<ReportTemplateItemCore>
	{
		private Lazy<UiModelControl> titleTextBox;

		public ReportTemplateItemUiModelController()
		{
		}

		public ReportTemplateItemUiModelController(Factory factory, IOrmDataRow dataEngine, bool isEditMode) : base(factory, dataEngine)
		{
			IsEditMode = isEditMode;
		}

		/// <summary>
		/// The template's file name.
		/// </summary>
		public virtual UiModelControl TitleTextBox => titleTextBox.Value;

		protected override void InitializeControls()
		{
			base.InitializeControls();
			titleTextBox = new Lazy<UiModelControl>(() =>
			{
				UiModelControl textBox = GetControl("TitleTextBox", "", Factory.UserInterface.TextBoxes.ViewTextBox, null);
				textBox.HasCaption = false;
				textBox.Control.Text = Path.GetFileNameWithoutExtension(dataSource.TemplateFile ?? "");
				return textBox;
			});
		}

		/// <summary>
		/// Prints the template for the form.
		/// </summary>
		public void PerformRunReport(TemplatePrintAbstractCommandRunnerUiModelForm model)
		{
			RunReport(model);
		}

		protected virtual void RunReport(TemplatePrintAbstractCommandRunnerUiModelForm model)
		{
		}
	}
}
