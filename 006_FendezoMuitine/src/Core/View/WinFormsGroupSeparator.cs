/*
 * Draws a bold caption at the left of a 22-pixel band docked at the top, and the plain kind adds a
 * line from after the caption to the right edge. The band repaints after every resize and every
 * caption change.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A caption with a line after it, heading a group of controls; the gradient kind fills its
	/// band with a fading colour instead of the line.
	/// </summary>
	public class WinFormsGroupSeparator : WinFormsContainer<Panel>, IUiGroupSeparator
	{
		private readonly bool isGradient;

		public WinFormsGroupSeparator(Panel control, bool isGradient) : base(control)
		{
			this.isGradient = isGradient;
			control.Height = 22;
			control.Dock = DockStyle.Top;
			control.Paint += OnPaint;
			control.Resize += (sender, e) => control.Invalidate();
		}

		public override string Text
		{
			get { return Caption; }
			set { Caption = value; }
		}

		private string caption;

		public override string Caption
		{
			get { return caption; }
			set
			{
				caption = value;
				Control.Invalidate();
			}
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			var caption = Caption ?? "";
			var bounds = Control.ClientRectangle;
			// An empty rectangle cannot make a gradient brush, so a band of zero size paints no
			// gradient.
			if (isGradient && bounds.Width > 0 && bounds.Height > 0)
			{
				using (var brush = new LinearGradientBrush(bounds, SystemColors.GradientActiveCaption, Control.BackColor, LinearGradientMode.Horizontal))
					e.Graphics.FillRectangle(brush, bounds);
			}
			using (var font = new Font(Control.Font, FontStyle.Bold))
			{
				var size = TextRenderer.MeasureText(e.Graphics, caption, font);
				// Centres the caption vertically; for example, a 22-pixel band and 15-pixel-high
				// text give a top of 3.
				var top = (bounds.Height - size.Height) / 2;
				TextRenderer.DrawText(e.Graphics, caption, font, new Point(2, top), Control.ForeColor);
				if (!isGradient)
				{
					var y = bounds.Height / 2;
					// The line runs at mid-height from 6 pixels past the caption to 2 pixels short
					// of the right edge.
					e.Graphics.DrawLine(SystemPens.ControlDark, size.Width + 6, y, bounds.Width - 2, y);
				}
			}
		}
	}
}
