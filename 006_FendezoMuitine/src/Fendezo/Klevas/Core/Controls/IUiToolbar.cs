namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The quick access toolbar of the main window.
	/// </summary>
	public interface IUiToolbar : IUiControl
	{
		bool IsVisible { get; set; }
	}
}
