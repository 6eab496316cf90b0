using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// An edit asked for on a list: the operation, the row it is for (or the selected rows) and
	/// the screen rectangle of the row, for placing the edit form.
	/// </summary>
	public class UiGridEditEventArgs : EventArgs
	{
		public UiGridEditEventArgs(UiGridEditOperationType operationType, UiGridBaseContents contents, UiGridDataRow data = null, Rectangle? rectangle = null)
		{
			OperationType = operationType;
			Contents = contents;
			Data = data;
			Rectangle = rectangle ?? contents?.SelectedRowRectangle ?? Rectangle.Empty;
			DataRows = contents != null ? contents.SelectedRows : new List<UiGridDataRow>();
		}

		public UiGridEditOperationType OperationType { get; private set; }

		public UiGridBaseContents Contents { get; private set; }

		public UiGridDataRow Data { get; set; }

		public IList<UiGridDataRow> DataRows { get; set; }

		public Rectangle Rectangle { get; set; }

		public bool Cancel { get; set; }
	}
}
