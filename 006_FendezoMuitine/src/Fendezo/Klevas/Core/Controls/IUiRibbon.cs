using System;
using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A ribbon toolbar.
	/// </summary>
	public interface IUiRibbon : IUiContainer
	{
		IList<IUiRibbonTab> UiTabs { get; }
		/// <summary>
		/// Calls the action for every item of every panel and tab.
		/// </summary>
		void RefreshItems(Action<IUiRibbonItem> action, bool includeDropDownItems = true);
	}
}
