using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A list row holding its record: an ORM row or a DataRow of a query.
	/// </summary>
	public class UiGridDataRow : UiGridRow
	{
		public UiGridDataRow(int index, object data) : base(index)
		{
			Data = data;
		}

		public object Data { get; set; }

		public RecordStatusFlags StatusFlags { get; set; }
	}
}
