/*
 * Pairs a query report with its template description. The parameterless constructor leaves both
 * null, and both can be set only at construction.
 */
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Klevas.Core.Reports.QueryReport;

namespace Fendezo.Framework.Core.Reports
{
	/// <summary>
	/// A report offered for a kind of record.
	/// </summary>
	public class ReportTemplateItem : ReportTemplateItemCore
	{
		public ReportTemplateItem()
		{
		}

		public ReportTemplateItem(QueryReportEngineCore report, ReportTemplateInfoCore templateInfo)
		{
			Report = report;
			TemplateInfo = templateInfo;
		}

		public QueryReportEngineCore Report { get; private set; }

		public ReportTemplateInfoCore TemplateInfo { get; private set; }
	}
}
