namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Fields that pick a file or folder, and the file and folder dialogs.
	/// </summary>
	public abstract class UiFilePickersFactory
	{
		public abstract IUiBindableTextBox FileNameTextBox { get; }

		public abstract IUiBindableTextBox FolderNameTextBox { get; }

		public abstract IUiBindableTextBox SaveFileNameTextBox { get; }

		/// <summary>
		/// Asks for an existing file; returns its path, or null when cancelled.
		/// </summary>
		public abstract string ShowFileNameDialog(string fileName = null, string filter = null);

		/// <summary>
		/// Asks where to save a file; returns its path, or null when cancelled.
		/// </summary>
		public abstract string SaveFileNameDialog(string fileName, string filter = null);

		/// <summary>
		/// Asks for a folder; returns its path, or null when cancelled.
		/// </summary>
		public abstract string ShowFolderNameDialog(string path);
	}
}
