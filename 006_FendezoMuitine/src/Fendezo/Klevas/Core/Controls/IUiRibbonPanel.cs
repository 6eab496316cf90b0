using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A group of ribbon items.
	/// </summary>
	public interface IUiRibbonPanel : IUiRibbonItem
	{
		IList<IUiRibbonItem> UiItems { get; }
	}
}
