using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Core.Reports.QueryReport;

namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// The list of the query reports (system and user ones), each a link; the report clicked is
	/// shown in the preview beside the list (its name, queries, output and file) and is run from
	/// there.
	/// </summary>
	public class QueryReportListUiModelListWithPreviewForm : UiModelForm
	{
		private IUiControl preview;
		private QueryReportEngine selected;

		public override IUiControl GetControl()
		{
			IUiForm form = base.GetControl() as IUiForm;
			form.Text = Lang.GetString("Ataskaitos");
			form.Size = new Size(700, 450);

			IUiContainer list = Factory.UserInterface.Containers.Panel;
			list.AutoScroll = true;
			list.UiDockStyle = UiDockStyle.Left;
			list.Width = 300;

			var manager = FendezoApplication.EnvironmentCore?.ReportSystemManager as MuitineReportSystemManager;
			List<QueryReportEngine> reports = manager?.GetReportsList().OfType<QueryReportEngine>().OrderBy(item => item.Title).ToList() ?? new List<QueryReportEngine>();
			// Docked to the top in reverse order, so the first report ends up on top.
			for (int i = reports.Count - 1; i >= 0; i--)
			{
				QueryReportEngine report = reports[i];
				IUiButtonControl link = Factory.UserInterface.Buttons.Link;
				link.Text = report.Title;
				link.UiDockStyle = UiDockStyle.Top;
				link.Click += (sender, e) => ShowPreview(report);
				list.AddControl(link);
			}

			preview = Factory.UserInterface.TextBoxes.MultilineLabel;
			preview.UiDockStyle = UiDockStyle.Fill;

			IUiContainer commands = Factory.UserInterface.Containers.CommandsPanel;
			commands.UiDockStyle = UiDockStyle.Bottom;
			IUiButtonControl runButton = Factory.UserInterface.Buttons.Button;
			runButton.Text = Lang.GetString("Generate");
			runButton.Click += (sender, e) => RunSelected();
			commands.AddControl(runButton);

			form.AddControl(preview);
			form.AddControl(list);
			form.AddControl(commands);
			return form;
		}

		private void ShowPreview(QueryReportEngine report)
		{
			selected = report;
			var lines = new List<string> { report.Title };
			lines.AddRange(report.QueryData.Select(query => string.IsNullOrEmpty(query.SettingName) ? query.QueryName : query.QueryName + " (" + query.SettingName + ")"));
			lines.Add(report.OutputType.ToString());
			lines.Add(report.FileName ?? "");
			preview.Text = string.Join(Environment.NewLine, lines);
		}

		/// <summary>
		/// Runs the report chosen, read again from its file with its template.
		/// </summary>
		private void RunSelected()
		{
			if (selected == null)
				return;
			string fileName = selected.FileName;
			UiSystem.ShowDialog(() =>
			{
				var form = new QueryReportRunUiModelForm();
				form.Initialize(Factory, QueryReportEngine.FromXml(fileName, true));
				return form.GetControl() as IUiForm;
			});
		}
	}
}
