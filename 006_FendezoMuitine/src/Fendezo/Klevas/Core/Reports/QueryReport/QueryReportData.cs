namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// A query a report reads its records with.
	/// </summary>
	public class QueryReportData
	{
		public string QueryName { get; set; }

		/// <summary>
		/// The setting (filters, columns) the query runs with.
		/// </summary>
		public string SettingName { get; set; }
	}
}
