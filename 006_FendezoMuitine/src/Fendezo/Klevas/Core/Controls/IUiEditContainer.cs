using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A container for an edit area.
	/// </summary>
	public interface IUiEditContainer : IUiContainer
	{
		/// <summary>
		/// Raised when the user asks to save (Ctrl+S) inside the container.
		/// </summary>
		event Action SaveEvent;
		/// <summary>
		/// Raises SaveEvent; an exception from a handler stops the save and reaches the caller.
		/// </summary>
		void PerformSave();
	}
}
