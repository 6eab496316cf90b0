using System;

namespace Fendezo.Framework.Core.Controls
{
	/// <summary>
	/// A drag is starting from a control; the handler fills Data with what is dragged, and no
	/// drag starts while Data stays null.
	/// </summary>
	public class UiDragEventArgs : EventArgs
	{
		public DragDropData Data { get; set; }
	}
}
