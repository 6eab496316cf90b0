using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// An element placed on a ribbon panel.
	/// </summary>
	public interface IUiRibbonItem : IUiControl
	{
		UiRibbonElementSizeMode UiMinSizeMode { get; set; }
		UiRibbonElementSizeMode UiMaxSizeMode { get; set; }
		Image SmallImage { get; set; }
		/// <summary>
		/// When set, Enabled follows this getter each time the ribbon refreshes.
		/// </summary>
		Func<bool> IsEnabledGetter { get; set; }
	}
}
