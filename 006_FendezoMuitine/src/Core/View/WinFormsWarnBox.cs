using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// The message window: icon, text (plain or rich text), optional details and the buttons of
	/// the button list. The result is the number of the button pressed.
	/// </summary>
	public class WinFormsWarnBox : WinFormsForm, IUiWarnBox
	{
		private UiMessageBoxIcon icon;

		/// <summary>
		/// The button lists callers pass by key, for a key with no text held: each button is named by
		/// its part of the key.
		/// </summary>
		private static readonly Dictionary<string, string> KeyButtons = new Dictionary<string, string>
		{
			{ "Taipne", "\\?&Taip;\\!&Ne" },
			{ "TaipDefaultNe", "&Taip;\\?\\!&Ne" },
			{ "TRN_MSGBTN_YESNO", "\\?&Yes;\\!&No" },
			{ "Yesnocancel", "\\?&Yes;&No;\\!&Cancel" },
			{ "CMD_TESTI_NUTRAUKTI", "\\?&Testi;\\!&Nutraukti" },
			{ "L18L21Atsisakyti", "L18;L21;\\!&Atsisakyti" },
		};

		public WinFormsWarnBox()
		{
			PlaySound = true;
			// The box sizes itself to its text each time.
			IsSaveLocationMode = false;
			AutoAdjustDimensions = false;
		}

		public bool PlaySound { get; set; }

		public string Details { get; set; }

		public void Initialize(string text, string buttons, string caption, UiMessageBoxIcon icon)
		{
			this.icon = icon;
			var form = Control;
			form.Text = caption ?? "";
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = form.MinimizeBox = false;
			form.StartPosition = FormStartPosition.CenterScreen;
			form.ShowInTaskbar = false;
			form.AutoSize = true;
			form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

			var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(10), Dock = DockStyle.Fill };
			var picture = new PictureBox { Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.CenterImage, Image = GetIcon(icon)?.ToBitmap() };
			layout.Controls.Add(picture, 0, 0);

			Control message;
			if (text != null && text.StartsWith("{\\rtf", StringComparison.Ordinal))
			{
				var rich = new RichTextBox { ReadOnly = true, BorderStyle = BorderStyle.None, Width = 420, Height = 160, BackColor = form.BackColor, Rtf = text };
				message = rich;
			}
			else
				message = new Label { Text = text ?? "", AutoSize = true, MaximumSize = new Size(500, 0), Padding = new Padding(0, 8, 0, 8) };
			layout.Controls.Add(message, 1, 0);

			if (!string.IsNullOrEmpty(Details))
			{
				var details = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Width = 500, Height = 150, Text = Details, Visible = false };
				var toggle = new LinkLabel { Text = "...", AutoSize = true };
				toggle.LinkClicked += (sender, e) => details.Visible = !details.Visible;
				layout.Controls.Add(toggle, 1, 1);
				layout.Controls.Add(details, 1, 2);
			}

			var buttonPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
			string keyButtons;
			if (buttons != null && KeyButtons.TryGetValue(buttons, out keyButtons))
				buttons = keyButtons;
			var specs = (string.IsNullOrEmpty(buttons) ? "\\?\\!&Ok" : buttons).Split(';');
			Button last = null;
			for (int i = specs.Length - 1; i >= 0; i--)
			{
				var spec = specs[i];
				bool isDefault = false, isCancel = false;
				while (spec.StartsWith("\\?", StringComparison.Ordinal) || spec.StartsWith("\\!", StringComparison.Ordinal))
				{
					if (spec[1] == '?') isDefault = true; else isCancel = true;
					spec = spec.Substring(2);
				}
				int number = i + 1;
				var button = new Button { Text = spec, AutoSize = true, MinimumSize = new Size(80, 0) };
				button.Click += (sender, e) =>
				{
					UiDialogResult = number;
					form.Close();
				};
				if (isDefault) form.AcceptButton = button;
				if (isCancel) form.CancelButton = button;
				buttonPanel.Controls.Add(button);
				last = button;
			}
			// Closing the window without a button gives the cancel (\!) button's number; when no
			// button is marked, it counts as cancelled (2), as for any form.
			form.FormClosing += (sender, e) =>
			{
				if (UiDialogResult == 0 && form.CancelButton != null)
					UiDialogResult = specs.Length - buttonPanel.Controls.GetChildIndex((Control)form.CancelButton);
			};
			layout.Controls.Add(buttonPanel, 1, layout.RowCount + 3);
			form.Controls.Add(layout);
			form.Shown += (sender, e) =>
			{
				if (PlaySound && HasSoundDevice)
					GetSound(this.icon)?.Play();
				((Control)form.AcceptButton ?? last)?.Focus();
			};
		}

		private static Icon GetIcon(UiMessageBoxIcon icon)
		{
			switch (icon)
			{
				case UiMessageBoxIcon.Question: return SystemIcons.Question;
				case UiMessageBoxIcon.Information: return SystemIcons.Information;
				case UiMessageBoxIcon.Warning:
				case UiMessageBoxIcon.Exclamation: return SystemIcons.Warning;
				case UiMessageBoxIcon.Error:
				case UiMessageBoxIcon.Hand:
				case UiMessageBoxIcon.Critical:
				case UiMessageBoxIcon.Stop: return SystemIcons.Error;
				default: return null;
			}
		}

		/// <summary>
		/// Mono on a machine without a sound device plays a system sound for ever on a pool thread (its
		/// stand-in device takes no sample), so there the box shows without it.
		/// </summary>
		private static readonly bool HasSoundDevice = Environment.OSVersion.Platform != PlatformID.Unix || System.IO.Directory.Exists("/dev/snd");

		private static SystemSound GetSound(UiMessageBoxIcon icon)
		{
			switch (icon)
			{
				case UiMessageBoxIcon.Question: return SystemSounds.Question;
				case UiMessageBoxIcon.Information: return SystemSounds.Asterisk;
				case UiMessageBoxIcon.None: return null;
				case UiMessageBoxIcon.Warning:
				case UiMessageBoxIcon.Exclamation: return SystemSounds.Exclamation;
				default: return SystemSounds.Hand;
			}
		}
	}
}
