namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// What a list is opened for.
	/// </summary>
	public enum ListBehaviour
	{
		Grid,
		Simple,
		ReadOnly,
		Search,
		BrowseOrPick,
		PickList,
		ChooseRecord,
		ControlPicker,
		Modal,
		UpdateDataSource,
		WithOpenForm
	}
}
