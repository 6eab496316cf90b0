namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A container that lays out input controls in a grid of cells.
	/// </summary>
	public interface IUiInputContainer : IUiContainer
	{
		/// <summary>
		/// Sets the number of columns and rows.
		/// </summary>
		void Initialize(int columns, int rows);
		/// <summary>
		/// Puts the control into the cell at column, row.
		/// </summary>
		void Set(IUiControl control, int column, int row = 0);
		/// <summary>
		/// Places the control over columnSpan columns from column.
		/// </summary>
		void Set(IUiControl control, int column, int row, int columnSpan);
		/// <summary>
		/// Takes every control out of the cells.
		/// </summary>
		void ClearControls();
		void SetColumnStyle(int index, UiColumnStyle style, float width);
		bool HasGridLines { get; set; }
	}
}
