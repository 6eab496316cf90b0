namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Handles a change of the selected tab; sender is the key of the tab selected.
	/// </summary>
	public delegate void SelectedTabChangedDelegate(string sender);
}
