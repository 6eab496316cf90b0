using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A key pressed in a control: the key's name ("F3", "L", "Delete", ...) and the modifiers held.
	/// </summary>
	public class KeyPressedEventArgs : EventArgs
	{
		public KeyPressedEventArgs(UiKeys keyData) : this(keyData, (keyData & UiKeys.KeyCode).ToString())
		{
		}

		/// <summary>
		/// keyPressedChar is the toolkit's name of the key.
		/// </summary>
		public KeyPressedEventArgs(UiKeys keyData, string keyPressedChar)
		{
			KeyData = keyData;
			KeyPressedChar = keyPressedChar;
		}

		public UiKeys KeyData { get; private set; }

		public string KeyPressedChar { get; private set; }

		public bool Shift { get { return (KeyData & UiKeys.Shift) == UiKeys.Shift; } }

		public bool Control { get { return (KeyData & UiKeys.Control) == UiKeys.Control; } }

		public bool Alt { get { return (KeyData & UiKeys.Alt) == UiKeys.Alt; } }

		/// <summary>
		/// Set by a handler to keep the key from the control.
		/// </summary>
		public bool Handled { get; set; }
	}
}
