using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A control that holds other controls.
	/// </summary>
	public interface IUiContainer : IUiControl
	{
		void AddControl(IUiControl control);
		void RemoveControl(IUiControl control);
		/// <summary>
		/// Takes all controls off the container.
		/// </summary>
		new void Clear();
		/// <summary>
		/// The size of the scrollable area; the container scrolls when it is larger than the
		/// visible part.
		/// </summary>
		Size AutoScrollMinSize { get; set; }
		Point AutoScrollPosition { get; set; }
		/// <summary>
		/// Scrolls so that the control inside is visible.
		/// </summary>
		void ScrollIntoView(IUiControl control);
		/// <summary>
		/// The controls directly inside, in the order they were added.
		/// </summary>
		IList<IUiControl> UiControls { get; }
		/// <summary>
		/// The controls inside, with those of inner containers when recursive is set.
		/// </summary>
		List<IUiControl> GetIUiControls(bool recursive);
		IUiControl FocusedControl { get; }
		/// <summary>
		/// The first control, in tab order, that can take the focus.
		/// </summary>
		IUiControl FirstControl { get; }
		bool AutoScroll { get; set; }
		bool CaptionBarVisible { get; set; }
		/// <summary>
		/// When set, docked controls take their edge in the order they were added; otherwise the
		/// last added docks first, as Windows Forms does.
		/// </summary>
		bool MustCreateDockedControls { get; set; }
		/// <summary>
		/// Lays out the controls added so far.
		/// </summary>
		void Initialize();
		void SuspendLayout();
		void ResumeLayout(bool performLayout = true);
	}
}
