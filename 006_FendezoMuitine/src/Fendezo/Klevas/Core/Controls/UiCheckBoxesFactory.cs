/*
 * Abstract source of three kinds of check box, each returned as an IUiBindableControl for a
 * concrete subclass to supply.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Check boxes.
	/// </summary>
	public abstract class UiCheckBoxesFactory
	{
		public abstract IUiBindableControl CheckBox { get; }

		public abstract IUiBindableControl ViewCheckBox { get; }

		public abstract IUiBindableControl ButtonCheckBox { get; }
	}
}
