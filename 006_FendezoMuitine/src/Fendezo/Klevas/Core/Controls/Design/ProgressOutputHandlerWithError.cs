namespace Fendezo.Klevas.Core.Controls.Design
{
	/// <summary>
	/// Reports progress of a long job: the step's text, the percent done and a line for the log,
	/// with whether the line starts a new line and whether it is an error or a warning.
	/// </summary>
	public delegate void ProgressOutputHandlerWithError(string progress, decimal percent, string logMessage, bool isNewLine, bool isError, bool isWarning);
}
