namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Drop-down lists.
	/// </summary>
	public abstract class UiComboBoxesFactory
	{
		public abstract IUiItemsControl ComboBox { get; }
	}
}
