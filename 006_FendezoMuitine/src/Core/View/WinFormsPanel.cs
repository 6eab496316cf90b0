/*
 * Wraps a Panel that raises a save on Ctrl+S and exposes its uniform padding as a border width,
 * and measures how much client area nested controls need. NeededSize and OuterSize call each
 * other: a container's need is its frame plus its children's need. Split containers and tab
 * controls are summed from their panels and pages. DockPanel feeds the result into layout as its
 * preferred size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsPanel : WinFormsContainer<Panel>, IUiFocusBorderContainer, IUiEditContainer
	{
		public WinFormsPanel(Panel control) : base(control)
		{
			control.KeyDown += (sender, e) =>
			{
				// Ctrl+S is marked handled only when SaveEvent has a listener; otherwise the key
				// passes on as usual.
				if (e.KeyData == (Keys.Control | Keys.S) && SaveEvent != null)
				{
					PerformSave();
					e.Handled = true;
				}
			};
		}

		public int UiBorderWidth
		{
			// Padding.All is -1 when the sides differ, and that case reads as 0.
			get { return Control.Padding.All < 0 ? 0 : Control.Padding.All; }
			set { Control.Padding = new Padding(value); }
		}

		public event System.Action SaveEvent;

		public void PerformSave()
		{
			SaveEvent?.Invoke();
		}

		/// <summary>
		/// A panel whose preferred (auto) size counts its docked children as Windows Forms does; Mono takes
		/// their current bounds, so an auto-sized panel holding a fill-docked child stays 0 high.
		/// </summary>
		public class DockPanel : Panel
		{
			public override Size GetPreferredSize(Size proposedSize)
			{
				return Size.Subtract(Size, ClientSize) + NeededSize(this);
			}
		}

		/// <summary>
		/// The client size the children of a control need: docked ones by their own needed size in docking
		/// order, the others by where they end.
		/// </summary>
		public static Size NeededSize(Control control)
		{
			int left = 0, top = 0, width = 0, height = 0;
			// Walks backwards because Windows Forms docks the last control in the collection
			// first.
			for (var i = control.Controls.Count - 1; i >= 0; i--)
			{
				var child = control.Controls[i];
				// A hidden parent makes every child report Visible as false, so children are
				// skipped for being hidden only when the parent itself is visible.
				if (!child.Visible && control.Visible)
					continue;
				var size = child.Dock == DockStyle.None ? Size.Empty : OuterSize(child);
				// Example, in docking order Top 100x20, Left 30x50, Fill 200x80: the Top child
				// gives width 100 and top 20, the Left child height 70 and left 30, and the Fill
				// child width 230 and height 100. Padding is added last.
				switch (child.Dock)
				{
					case DockStyle.Top:
					case DockStyle.Bottom:
						width = Math.Max(width, left + size.Width);
						top += size.Height;
						break;
					case DockStyle.Left:
					case DockStyle.Right:
						height = Math.Max(height, top + size.Height);
						left += size.Width;
						break;
					case DockStyle.Fill:
						width = Math.Max(width, left + size.Width);
						height = Math.Max(height, top + size.Height);
						break;
					default:
						// Tab pages anchored in place count by what their pages need.
						size = child is TabControl ? OuterSize(child) : child.Size;
						width = Math.Max(width, child.Left + size.Width + child.Margin.Right);
						height = Math.Max(height, child.Top + size.Height + child.Margin.Bottom);
						break;
				}
			}
			return new Size(Math.Max(width, left) + control.Padding.Horizontal, Math.Max(height, top) + control.Padding.Vertical);
		}

		private static Size OuterSize(Control control)
		{
			// Layout panels, split containers and tool strips work out their own size, so they go
			// to the branches below.
			if (control.Controls.Count > 0 && control is ScrollableControl && !(control is TableLayoutPanel || control is FlowLayoutPanel || control is SplitContainer || control is ToolStrip))
			{
				var needed = Size.Subtract(control.Size, control.ClientSize) + NeededSize(control);
				// A fixed-size control counts as at least its current size; an auto-sized one
				// counts as exactly what it needs.
				return control.AutoSize ? needed : new Size(Math.Max(needed.Width, control.Width), Math.Max(needed.Height, control.Height));
			}
			var split = control as SplitContainer;
			if (split != null)
			{
				var first = OuterSize(split.Panel1);
				var second = OuterSize(split.Panel2);
				// Vertical orientation puts the panels side by side, so their widths add up with
				// the splitter between them.
				return split.Orientation == Orientation.Vertical
					? new Size(first.Width + split.SplitterWidth + second.Width, Math.Max(first.Height, second.Height))
					: new Size(Math.Max(first.Width, second.Width), first.Height + split.SplitterWidth + second.Height);
			}
			var tabs = control as TabControl;
			if (tabs != null && tabs.TabPages.Count > 0)
			{
				var frame = Size.Subtract(tabs.Size, tabs.DisplayRectangle.Size);
				var pages = Size.Empty;
				foreach (TabPage page in tabs.TabPages)
				{
					var needed = NeededSize(page);
					pages = new Size(Math.Max(pages.Width, needed.Width), Math.Max(pages.Height, needed.Height));
				}
				return frame + pages;
			}
			if (!control.AutoSize)
				return control.Size;
			var preferred = control.GetPreferredSize(Size.Empty);
			return new Size(Math.Max(preferred.Width, control.Width), Math.Max(preferred.Height, control.Height));
		}
	}
}
