using System;
using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Reports
{
	/// <summary>
	/// Knows the kinds of data reports are made on: the type behind a template key, and how a
	/// record of a type gives its template data.
	/// </summary>
	public abstract class ReportSystemManager
	{
		/// <summary>
		/// Gives, for a record and the parent template, the template data of the record; null when
		/// the type has no template.
		/// </summary>
		public abstract Func<OrmEntityRowCore, ReportTemplate, ReportTemplate> GetReportTemplateGetter(Type type);

		public abstract Type GetReportTemplateTypeByKey(string key);
	}
}
