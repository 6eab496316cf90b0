namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Answers a form gives in place of asking whether its changes are to be kept (the numbers of
	/// AcceptChangesWarnBox: 1 keeps and saves them).
	/// </summary>
	public enum ActionBoxWarn
	{
		/// <summary>
		/// The changes are saved without asking.
		/// </summary>
		Exclamation = 1
	}
}
