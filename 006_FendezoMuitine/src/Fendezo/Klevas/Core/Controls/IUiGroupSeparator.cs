namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A captioned separator heading a group of controls.
	/// </summary>
	public interface IUiGroupSeparator : IUiContainer
	{
		string Caption { get; set; }
	}
}
