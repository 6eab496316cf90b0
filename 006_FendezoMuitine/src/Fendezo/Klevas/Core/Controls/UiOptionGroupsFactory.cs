namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Option button groups.
	/// </summary>
	public abstract class UiOptionGroupsFactory
	{
		public abstract IUiOptionControl OptionGroup { get; }
	}
}
