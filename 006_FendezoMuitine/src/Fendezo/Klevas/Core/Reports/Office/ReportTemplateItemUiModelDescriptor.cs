using System;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Reports.Office
{
	/// <summary>
	/// A row of a list of document templates: the template's title as a link that prints it.
	/// </summary>
	public class ReportTemplateItemUiModelDescriptor : UiModelDescriptor<ReportTemplateItemUiModelController>
	{
		public ReportTemplateItemUiModelDescriptor(ReportTemplateItemUiModelController controller) : base(controller)
		{
		}

		/// <summary>
		/// The form the print runs for; null when the list is not in such a form.
		/// </summary>
		public TemplatePrintAbstractCommandRunnerUiModelForm Form { get; set; }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			UiModelControl title = Controller.TitleTextBox;
			title.Control.Click += (sender, e) => Controller.PerformRunReport(Form);
			Add(title);
		}
	}
}
