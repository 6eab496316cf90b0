namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A container that shows a focus control over itself while a control inside has the focus.
	/// </summary>
	public interface IUiFocusContainer : IUiContainer
	{
		/// <summary>
		/// Adds a control shown only while the container has the focus; AddControl adds the ones
		/// shown while it has not. The focus moves through the focus controls in the order added.
		/// </summary>
		void AddFocusControl(IUiControl control);
		/// <summary>
		/// Height while the container has the focus; 0 keeps the height.
		/// </summary>
		int HeightOfEditMode { get; set; }
		/// <summary>
		/// Width while the container has the focus; 0 keeps the width.
		/// </summary>
		int WidthOfEditMode { get; set; }
		/// <summary>
		/// Goes back to showing the controls for when it has not the focus.
		/// </summary>
		void HideFocusControl();
	}
}
