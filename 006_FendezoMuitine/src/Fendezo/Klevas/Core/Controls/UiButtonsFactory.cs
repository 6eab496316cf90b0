/*
 * Abstract source of button and link controls. A concrete subclass supplies each kind as an
 * IUiButtonControl, so callers can ask for a button without knowing the control that implements
 * it.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Buttons and links.
	/// </summary>
	public abstract class UiButtonsFactory
	{
		public abstract IUiButtonControl Button { get; }

		public abstract IUiButtonControl PictureButton { get; }

		public abstract IUiButtonControl Link { get; }

		public abstract IUiButtonControl FlatButton { get; }

		public abstract IUiButtonControl PictureWithFocus { get; }

		public abstract IUiButtonControl OperationButton { get; }
	}
}
