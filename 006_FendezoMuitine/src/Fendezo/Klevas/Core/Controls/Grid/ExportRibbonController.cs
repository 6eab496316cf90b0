using System;
using System.IO;
using System.Linq;
using System.Text;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The export item of a list header: TemplateButton writes the list's rows, with the list's
	/// columns, to a tab separated text file in the temporary folder and opens it.
	/// </summary>
	public class ExportRibbonController
	{
		private readonly ListHeaderUserControl header;

		public ExportRibbonController(ListHeaderUserControl header)
		{
			this.header = header;
			TemplateButton = header.GetDropDownItemButton(null, (sender, e) => ExportRows(), Lang.GetString("Sablonas"), Lang.GetString("Eksportas"));
		}

		public IUiRibbonButton TemplateButton { get; private set; }

		private void ExportRows()
		{
			UiGridBaseContents contents = header.Contents;
			if (contents == null)
				return;
			var columns = contents.Columns.ToList();
			StringBuilder text = new StringBuilder();
			text.AppendLine(string.Join("\t", columns.Select(item => Clean(item.Caption))));
			foreach (UiGridDataRow row in contents.Rows)
				text.AppendLine(string.Join("\t", columns.Select(item => Clean(Convert.ToString(UiGridBaseContents.GetCellValue(row.Data, item.DataSource))))));
			string fileName = Path.Combine(Path.GetTempPath(), "list_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
			File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
			UiSystem.OpenAddress(fileName);
		}

		private static string Clean(string value)
		{
			return (value ?? "").Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
		}
	}
}
