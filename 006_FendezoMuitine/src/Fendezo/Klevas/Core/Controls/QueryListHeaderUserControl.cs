using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The ribbon header of a query list: the list header's buttons and, in the reports
	/// drop-down, the export of the list's rows.
	/// </summary>
	public class QueryListHeaderUserControl : ListHeaderUserControl
	{
		public QueryListHeaderUserControl(QueryEngineCore queryEngine, UiGridBaseContents contents) : base(contents)
		{
			QueryEngine = queryEngine;
		}

		public QueryEngineCore QueryEngine { get; private set; }

		public ExportRibbonController ExportRibbonController { get; private set; }

		protected override void InitializeRibbon()
		{
			base.InitializeRibbon();
			ExportRibbonController = new ExportRibbonController(this);
			ReportsButton.UiDropDownItems.Add(ExportRibbonController.TemplateButton);
			if (!EditPanel.UiItems.Contains(ReportsButton))
				EditPanel.UiItems.Add(ReportsButton);
		}
	}
}
