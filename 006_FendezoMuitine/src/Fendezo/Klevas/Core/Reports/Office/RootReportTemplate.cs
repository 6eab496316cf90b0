using System;
using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas.Core.Orm;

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

		/// <summary>
		/// Makes the node of a row of the type: named after the type, holding the row, added under
		/// the given parent (this root without one).
		/// </summary>
		public virtual Func<OrmEntityRowCore, ReportTemplate, ReportTemplate> GetReportTemplateGetter(Type type)
		{
			return (row, parent) => (parent ?? this).Add(new ReportTemplate(type.Name, row));
		}
	}
}
