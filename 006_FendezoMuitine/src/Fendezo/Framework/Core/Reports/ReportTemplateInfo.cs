/*
 * A report template description; it adds nothing to ReportTemplateInfoCore and passes the source
 * on.
 */
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Klevas.Core.Reports.QueryReport;

namespace Fendezo.Framework.Core.Reports
{
	public class ReportTemplateInfo : ReportTemplateInfoCore
	{
		public ReportTemplateInfo(IEntityEngine source) : base(source)
		{
		}
	}
}
