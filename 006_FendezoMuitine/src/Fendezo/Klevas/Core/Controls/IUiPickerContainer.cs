namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A container holding a picker.
	/// </summary>
	public interface IUiPickerContainer : IUiContainer
	{
	}
}
