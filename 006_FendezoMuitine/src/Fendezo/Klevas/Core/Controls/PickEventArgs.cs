using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A record picked from a list; setting Cancel keeps the pick from being taken.
	/// </summary>
	public class PickEventArgs : EventArgs
	{
		public PickEventArgs(object selectedRow)
		{
			SelectedRow = selectedRow;
		}

		public object SelectedRow { get; private set; }

		public bool Cancel { get; set; }
	}
}
