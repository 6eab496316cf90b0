namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A container that draws a border when a control inside has the focus.
	/// </summary>
	public interface IUiFocusBorderContainer : IUiContainer
	{
		int UiBorderWidth { get; set; }
	}
}
