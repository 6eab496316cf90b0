namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A bindable control the user types into.
	/// </summary>
	public interface IUiBindableEditControl : IUiBindableControl
	{
	}
}
