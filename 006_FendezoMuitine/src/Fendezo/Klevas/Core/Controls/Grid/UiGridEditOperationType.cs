namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The operation a list edit is started for.
	/// </summary>
	public enum UiGridEditOperationType
	{
		View,
		Readonly,
		Edit,
		Update,
		Insert,
		New,
		Add,
		AddNew,
		AddSelected,
		Clone,
		Delete,
		Print,
		RecordCreated
	}
}
