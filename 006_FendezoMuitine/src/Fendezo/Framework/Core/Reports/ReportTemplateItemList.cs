/*
 * A list type with nothing added to ReportTemplateItemListCore.
 */
using Fendezo.Klevas.Core.Reports.Office;

namespace Fendezo.Framework.Core.Reports
{
	public class ReportTemplateItemList : ReportTemplateItemListCore
	{
	}
}
