namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A row shown by a list, at its place in the list.
	/// </summary>
	public class UiGridRow
	{
		public UiGridRow(int index)
		{
			Index = index;
		}

		public int Index { get; set; }
	}
}
