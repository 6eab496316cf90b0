namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Makes the container a list descriptor lays its parts out in.
	/// </summary>
	public delegate IUiContainer CreateUiContainerDelegate();
}
