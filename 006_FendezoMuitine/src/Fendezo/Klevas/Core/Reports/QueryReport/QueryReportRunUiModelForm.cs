using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// The window a query report is run from: the report's name and a button that reads the
	/// report's queries, fills its document template (TemplateData) with their rows and opens
	/// the document made.
	/// </summary>
	public class QueryReportRunUiModelForm : UiModelForm
	{
		public QueryReportEngineCore Report { get; private set; }

		public void Initialize(Factory factory, QueryReportEngineCore report)
		{
			Report = report;
			Text = report?.Name ?? "";
			Initialize(factory);
		}

		public override IUiControl GetControl()
		{
			IUiForm form = base.GetControl() as IUiForm;
			form.AutoAdjustDimensions = false;

			IUiControl title = Factory.UserInterface.TextBoxes.MultilineLabel;
			title.Text = Report?.Name ?? "";
			title.UiDockStyle = UiDockStyle.Fill;

			IUiContainer commands = Factory.UserInterface.Containers.CommandsPanel;
			commands.UiDockStyle = UiDockStyle.Bottom;
			IUiButtonControl runButton = Factory.UserInterface.Buttons.Button;
			runButton.Text = Lang.GetString("Generate");
			runButton.Click += (sender, e) => RunReport();
			IUiButtonControl closeButton = Factory.UserInterface.Buttons.Button;
			closeButton.Text = LangSys.GetString("Cancel");
			closeButton.Click += (sender, e) => form.UiClose();
			commands.AddControl(closeButton);
			commands.AddControl(runButton);

			form.AddControl(title);
			form.AddControl(commands);
			form.UiAcceptButton = runButton;
			form.UiCancelButton = closeButton;
			form.Size = new Size(400, 200);
			return form;
		}

		/// <summary>
		/// Makes the report's document into the temporary files folder and opens it; an error is
		/// shown to the user.
		/// </summary>
		private void RunReport()
		{
			try
			{
				if (string.IsNullOrEmpty(Report?.TemplateData))
					throw new FileNotFoundException(Lang.GetString("ERR_FAILASNEEGZISTUOJASOURCEFILE"));
				string extension = Report.OutputType == GridExportType.Excel || Report.OutputType == GridExportType.ExcelFile ? ".xlsx" : ".docx";
				// Colons of the time are not allowed in Windows file names.
				string fileName = $"{Report.Name} {DateTime.Now.ToUniversalTime()}{extension}".Replace(':', '_').Replace('/', '_');
				var opener = new TemporaryFilesOpener(Report.EnvironmentCore ?? FendezoApplication.EnvironmentCore, fileName, () =>
				{
					string templateFile = Path.Combine(TemporaryFilesOpener.TmpFilesPath, Report.ReportId + ".template" + extension);
					File.WriteAllBytes(templateFile, Convert.FromBase64String(Report.TemplateData));
					DocumentGenerator.Generate(GetReportData(), templateFile, Path.Combine(TemporaryFilesOpener.TmpFilesPath, fileName));
				});
				opener.Run();
			}
			catch (Exception exception)
			{
				UiExceptionBox.Show(exception);
			}
		}

		/// <summary>
		/// The template data of the report: under the root, the rows of every query of the
		/// report, named by the query's table (the last part of the query's name, as a template
		/// field cannot hold the dots of the full name: {{tir_arc1.TIR_NRHE}}).
		/// </summary>
		public DataRootReportTemplate GetReportData()
		{
			var root = new DataRootReportTemplate();
			foreach (QueryReportData query in Report.QueryData)
				root.Add(new ReportTemplate(query.QueryName.Split('.').Last(), ExecuteQuery(query)));
			return root;
		}

		/// <summary>
		/// Reads the rows of a query of the report with the setting the report names (its GUID,
		/// system GUID or name); the query's own current setting without one.
		/// </summary>
		private DataTable ExecuteQuery(QueryReportData query)
		{
			Type templateType = QueryManagerCore.Instance.GetQueryType(query.QueryName);
			if (templateType == null)
				throw new InvalidOperationException(query.QueryName);
			var template = (QueryTemplateCore)Activator.CreateInstance(templateType);
			QueryEngineCore engine = QueryManagerCore.Instance.GetQueryEngine(Report.EnvironmentCore ?? FendezoApplication.EnvironmentCore, template);
			engine.Initialize();
			if (!string.IsNullOrEmpty(query.SettingName))
			{
				string key = QuerySettingCore.ConvertGuid(query.SettingName);
				QuerySettingCore setting = engine.Settings.FirstOrDefault(item => item.Guid == key || item.SystemGuid == key)
					?? engine.Settings.FirstOrDefault(item => item.Name == query.SettingName);
				if (setting != null)
					engine.SetCurrentSetting(setting);
			}
			return engine.Execute();
		}
	}
}
