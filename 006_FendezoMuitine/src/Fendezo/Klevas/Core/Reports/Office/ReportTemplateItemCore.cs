using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Reports.Office
{
	/// <summary>
	/// A document template file a record can be printed with.
	/// </summary>
	public class ReportTemplateItemCore : OrmEntityRowCore
	{
		public string TemplateFile { get; set; }
	}
}
