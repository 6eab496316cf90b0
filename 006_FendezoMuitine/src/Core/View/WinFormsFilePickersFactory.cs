/*
 * Makes the file and folder path text boxes and shows the stand-alone file and folder dialogs,
 * which return the chosen path, or null when the user cancels.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsFilePickersFactory : UiFilePickersFactory
	{
		/// <summary>
		/// Each read builds a new picker 250 wide.
		/// </summary>
		public override IUiBindableTextBox FileNameTextBox { get { return new WinFormsFilePicker(new TextBox { Width = 250 }, WinFormsFilePicker.PickerKind.OpenFile); } }

		public override IUiBindableTextBox FolderNameTextBox { get { return new WinFormsFilePicker(new TextBox { Width = 250 }, WinFormsFilePicker.PickerKind.Folder); } }

		public override IUiBindableTextBox SaveFileNameTextBox { get { return new WinFormsFilePicker(new TextBox { Width = 250 }, WinFormsFilePicker.PickerKind.OpenFile); } }

		public override string ShowFileNameDialog(string fileName = null, string filter = null)
		{
			// A null file name or filter becomes an empty string; these dialogs are shown without
			// an owner window.
			using (var dialog = new OpenFileDialog { FileName = fileName ?? "", Filter = filter ?? "" })
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
		}

		public override string SaveFileNameDialog(string fileName, string filter = null)
		{
			using (var dialog = new SaveFileDialog { FileName = fileName ?? "", Filter = filter ?? "" })
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
		}

		public override string ShowFolderNameDialog(string path)
		{
			using (var dialog = new FolderBrowserDialog { SelectedPath = path ?? "" })
				return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
		}
	}
}
