using Fendezo.Framework.Core.Reports;

namespace Fendezo.Klevas.Core.Reports.Office
{
	/// <summary>
	/// The top node of the data a document template is filled from.
	/// </summary>
	public class RootReportTemplate : ReportTemplate
	{
		public RootReportTemplate()
		{
			Name = "Root";
		}

		public RootReportTemplate(object dataSource) : base("Root", dataSource)
		{
		}
	}
}
