using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Reports.Office
{
	/// <summary>
	/// The document templates offered for printing.
	/// </summary>
	public class ReportTemplateItemListCore : OrmEntity<ReportTemplateItemCore>
	{
	}
}
