namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Handles a change of a control's value; args is the control (or model) that changed.
	/// </summary>
	public delegate void ValueChangedDelegate(object args);
}
