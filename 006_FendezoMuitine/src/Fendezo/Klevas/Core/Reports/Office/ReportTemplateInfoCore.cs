using Fendezo.Klevas.Core.Reports.QueryReport;

namespace Fendezo.Klevas.Core.Reports.Office
{
	/// <summary>
	/// Which reports belong to a kind of record: Identity is the query name the reports of the
	/// record's kind are made on.
	/// </summary>
	public class ReportTemplateInfoCore
	{
		public ReportTemplateInfoCore(IEntityEngine source)
		{
			Source = source;
		}

		public IEntityEngine Source { get; private set; }

		public virtual string Identity => Source?.QueryName ?? "";
	}
}
