using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The rows a list holds, in the order shown.
	/// </summary>
	public class UiGridData
	{
		public UiGridData()
		{
			Rows = new List<UiGridDataRow>();
		}

		public List<UiGridDataRow> Rows { get; private set; }
	}
}
