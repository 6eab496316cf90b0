namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The side of the bound field a button is placed on.
	/// </summary>
	public enum BindCollation
	{
		Left,
		Right
	}
}
