using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A ribbon tab holding panels.
	/// </summary>
	public interface IUiRibbonTab : IUiControl
	{
		IList<IUiRibbonPanel> UiPanels { get; }
	}
}
