namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// How a list lets the user choose records.
	/// </summary>
	public enum ChooseModeBehavior
	{
		None,
		AsPicker,
		RowSelection,
		Multiple,
		Multiselect,
		UiCheckbox,
		ShowSelectButton
	}
}
