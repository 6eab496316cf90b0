using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A button on a ribbon panel.
	/// </summary>
	public interface IUiRibbonButton : IUiRibbonItem
	{
		UiRibbonButtonStyle UiStyle { get; set; }
		IList<IUiRibbonItem> UiDropDownItems { get; }
	}
}
