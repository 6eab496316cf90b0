/*
 * Adds a "..." button docked at the right edge of a path text box. Clicking it in edit mode opens
 * a folder, open-file or save-file dialog, chosen by kind and starting from the typed path. A
 * confirmed choice replaces the text and is then validated.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A text box for a file or folder path, with a button that opens the file or folder dialog;
	/// SetMask gives the file dialog's filter.
	/// </summary>
	public class WinFormsFilePicker : WinFormsTextBox
	{
		public enum PickerKind
		{
			OpenFile,
			SaveFile,
			Folder
		}

		private readonly PickerKind kind;

		public WinFormsFilePicker(TextBox control, PickerKind kind) : base(control)
		{
			this.kind = kind;
			// TabStop is off, so tabbing goes past the button.
			var button = new Button { Text = "...", Dock = DockStyle.Right, Width = 22, Cursor = Cursors.Default, TabStop = false };
			button.Click += (sender, e) => Pick();
			control.Controls.Add(button);
		}

		private void Pick()
		{
			if (!IsEditMode)
				return;
			string path = null;
			var current = Control.Text.Trim();
			switch (kind)
			{
				case PickerKind.Folder:
					using (var dialog = new FolderBrowserDialog { SelectedPath = current })
						if (dialog.ShowDialog(Control.FindForm()) == DialogResult.OK)
							path = dialog.SelectedPath;
					break;
				default:
					using (FileDialog dialog = kind == PickerKind.SaveFile ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
					{
						dialog.Filter = FileMask ?? "";
						if (current.Length > 0)
						{
							dialog.FileName = Path.GetFileName(current);
							var folder = Path.GetDirectoryName(current);
							if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
								dialog.InitialDirectory = folder;
						}
						if (dialog.ShowDialog(Control.FindForm()) == DialogResult.OK)
							path = dialog.FileName;
					}
					break;
			}
			// A cancelled dialog leaves the text as it was.
			if (path == null)
				return;
			Control.Text = path;
			Validate();
		}
	}
}
