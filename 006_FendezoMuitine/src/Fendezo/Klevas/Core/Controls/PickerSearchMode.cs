namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Whether typing in a picker searches its list.
	/// </summary>
	public enum PickerSearchMode
	{
		Default,
		None
	}
}
