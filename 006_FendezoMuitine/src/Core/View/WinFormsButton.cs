using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A button; bound, it shows the bound member as its text.
	/// </summary>
	public class WinFormsButton : WinFormsControl<ButtonBase>, IUiButtonControl
	{
		private UiFlatStyle uiFlatStyle;

		public WinFormsButton(ButtonBase control) : base(control)
		{
			control.HandleCreated += (sender, e) =>
			{
				var form = control.FindForm();
				if (form == null)
					return;
				form.KeyPreview = true;
				form.KeyDown += OnFormKeyDown;
			};
		}

		public BindCollation Collation { get; set; }

		/// <summary>
		/// A button given a width or size (a document's rectangle) keeps it instead of growing to
		/// its text or its least size; only its height grows to what Mono needs to draw its text.
		/// </summary>
		public override int Width
		{
			get { return base.Width; }
			set
			{
				Control.AutoSize = false;
				Control.MinimumSize = System.Drawing.Size.Empty;
				base.Width = value;
			}
		}

		public override Size Size
		{
			get { return base.Size; }
			set
			{
				Control.AutoSize = false;
				Control.MinimumSize = System.Drawing.Size.Empty;
				base.Size = Control.Text.Length == 0 ? value : new Size(value.Width, System.Math.Max(value.Height, Control.Font.Height + 10));
			}
		}

		/// <summary>
		/// A button shows its caption as its own text.
		/// </summary>
		public override string Caption
		{
			get { return Control.Text; }
			set { Control.Text = value ?? ""; }
		}

		public char ShortcutKeyChar { get; set; }

		public void SetImage(Image image)
		{
			Image = image;
		}

		private void OnFormKeyDown(object sender, KeyEventArgs e)
		{
			if (ShortcutKeyChar == '\0' || !e.Alt || !Control.Visible || !Control.Enabled)
				return;
			if ((Keys)char.ToUpperInvariant(ShortcutKeyChar) != e.KeyCode)
				return;
			e.Handled = e.SuppressKeyPress = true;
			(Control as IButtonControl)?.PerformClick();
		}

		public UiFlatStyle UiFlatStyle
		{
			get { return uiFlatStyle; }
			set
			{
				uiFlatStyle = value;
				Control.FlatStyle = value == UiFlatStyle.NoBorders ? FlatStyle.Flat : FlatStyle.Standard;
				if (value == UiFlatStyle.NoBorders)
					Control.FlatAppearance.BorderSize = 0;
			}
		}
	}
}
