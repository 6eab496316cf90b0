namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A ribbon item hosting an ordinary control.
	/// </summary>
	public interface IUiRibbonHost : IUiRibbonItem
	{
		IUiControl UiControl { get; set; }
	}
}
