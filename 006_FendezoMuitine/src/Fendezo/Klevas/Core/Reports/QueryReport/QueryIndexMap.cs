using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// The database indexes the queries of reports want, by table.
	/// </summary>
	public class QueryIndexMap : Dictionary<string, List<string>>
	{
	}
}
