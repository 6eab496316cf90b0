namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// A source of records that reports are made on.
	/// </summary>
	public interface IEntityEngine
	{
		/// <summary>
		/// The name of the query the reports on these records use.
		/// </summary>
		string QueryName { get; }
	}
}
