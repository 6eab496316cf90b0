/*
 * Controls one report template row in the print dialog and generates that template's document for
 * the source row. The title box shows the template's file name. Running the report builds a
 * template over the source row and lets a document head adjust the data for that report. It then
 * hands generation to a temporary-file opener under a timestamped name.
 */
using System;
using System.IO;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Print
{
	internal class ReportTemplateListItemController : ReportTemplateItemUiModelController
	{
		private OrmEntityRowCore source;
		/// <summary>
		/// Assigned in InitializeControls and built on the first read of TitleTextBox, so that
		/// property needs InitializeControls to have run.
		/// </summary>
		private Lazy<UiModelControl> titleTextBox;

		public ReportTemplateListItemController(Factory factory, IOrmDataRow dataEngine, OrmEntityRowCore source)
			: base(factory, dataEngine, false)
		{
			this.source = source;
		}

		public override UiModelControl TitleTextBox => titleTextBox.Value;

		protected override void InitializeControls()
		{
			base.InitializeControls();

			titleTextBox = new Lazy<UiModelControl>(() =>
			{
				UiModelControl textBox = GetControl("TitleTextBox", "", Factory.UserInterface.TextBoxes.TitleTextBox, Factory.UserInterface.TextBoxes.TitleTextBox);
				textBox.Width = 360;
				textBox.HasCaption = false;
				textBox.Control.Text = Path.GetFileNameWithoutExtension(dataSource.TemplateFile);
				return textBox;
			});
		}

		protected override void RunReport(TemplatePrintAbstractCommandRunnerUiModelForm model)
		{
			DataRootReportTemplate template = new DataRootReportTemplate(this.source);
			// For a source that is not a MuitineDocumentHead the cast gives null, and the template
			// keeps the row's own data.
			FixSourceByTemplateFile(template, this.source as MuitineDocumentHead);
			// Colons of the UTC time and slashes of the date are replaced with underscores so the
			// name is a valid file name, e.g. "Form 12_14_2026 1_05_07 PM.docx".
			string fileName = $"{Path.GetFileNameWithoutExtension(dataSource.TemplateFile)} {DateTime.Now.ToUniversalTime()}{Path.GetExtension(dataSource.TemplateFile)}".Replace(':', '_').Replace('/', '_');
			// Generation is passed as a delegate that writes into the opener's temporary folder
			// under the same file name the opener is given.
			TemporaryFilesOpener opener = new TemporaryFilesOpener(MuitineApplication.Environment, fileName, () => DocumentGenerator.Generate(template, dataSource.TemplateFile, Path.Combine(TemporaryFilesOpener.TmpFilesPath, fileName)));
			opener.Run();
		}

		private void FixSourceByTemplateFile(DataRootReportTemplate template, MuitineDocumentHead source)
		{
			if(source == null)
				return;

			source.GetDifferentDataSourceForSpecificPrintReport(template);
		}
	}
}
