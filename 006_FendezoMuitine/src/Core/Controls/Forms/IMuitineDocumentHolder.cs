using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Core.Controls.Forms
{
	/// <summary>
	/// Skirtas klasėms, kurios saugo savyje MuitineControlsDispatcher
	/// </summary>
	public interface IMuitineDocumentHolder
	{
		/// <summary>
		/// Dispatcher that updates the holder's controls.
		/// </summary>
		MuitineControlsDispatcher ControlsDispatcher { get; }
		string Title { get; }
	}
}
