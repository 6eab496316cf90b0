using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Carries a text message, such as the one a web page passes to the program.
	/// </summary>
	public class StringEventArgs : EventArgs
	{
		public StringEventArgs(string stringMessage)
		{
			StringMessage = stringMessage;
		}

		public string StringMessage { get; private set; }
	}
}
