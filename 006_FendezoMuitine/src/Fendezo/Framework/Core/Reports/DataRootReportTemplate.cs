using Fendezo.Klevas.Core.Reports.Office;

namespace Fendezo.Framework.Core.Reports
{
	/// <summary>
	/// The top node of a template's data, holding the record (or records) printed.
	/// </summary>
	public class DataRootReportTemplate : RootReportTemplate
	{
		public DataRootReportTemplate()
		{
		}

		public DataRootReportTemplate(object dataSource) : base(dataSource)
		{
		}
	}
}
