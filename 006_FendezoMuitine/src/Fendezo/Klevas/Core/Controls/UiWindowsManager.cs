using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The windows open inside the main window.
	/// </summary>
	public class UiWindowsManager : IEnumerable<IUiControl>
	{
		/// <summary>
		/// The active child window of the main window, or null.
		/// </summary>
		public IUiControl ActiveWindow
		{
			get { return UiSystem.MainForm?.GetActiveChildForm(); }
		}

		public IEnumerator<IUiControl> GetEnumerator()
		{
			IEnumerable<IUiControl> windows = UiSystem.MainForm?.GetMdiChildren() ?? Enumerable.Empty<IUiForm>();
			return windows.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
