using System;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Muitine.Core.View;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The Windows Forms header or footer of a list: a tool strip with the caption, the buttons
	/// ToolbarControls ask for and a search box, above any control placed in it (a ribbon). The
	/// buttons raise the events the list listens to.
	/// </summary>
	public class UiGridHeaderStrip : WinFormsControl<Panel>, IUiGridHeaderControl
	{
		private readonly ToolStrip strip;
		private readonly ToolStripLabel captionLabel;
		private readonly bool isFooter;
		private QueryToolbarControls toolbarControls;

		public UiGridHeaderStrip(bool isFooter = false) : base(new Panel())
		{
			this.isFooter = isFooter;
			Control.AutoSize = true;
			Control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, CanOverflow = true };
			captionLabel = new ToolStripLabel { Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
			strip.Items.Add(captionLabel);
			// Mono keeps its keyboard capture on the overflow drop-down once shown, and its message loop
			// ends the program on the next click after the strip is gone: the capture goes with the strip.
			strip.HandleDestroyed += (sender, e) =>
			{
				var capture = typeof(System.Windows.Forms.Application).GetField("keyboard_capture", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
				if (capture != null && capture.GetValue(null) == strip.OverflowButton.DropDown)
					capture.SetValue(null, null);
			};
			// Mono keeps the places it gave the buttons while the strip was narrow (the overflow's), so
			// a list's Pasalinti lay over its Naujas: the strip lays them out again at its width.
			strip.SizeChanged += (sender, e) => strip.PerformLayout();
			Control.Controls.Add(strip);
			Control.TextChanged += (sender, e) => captionLabel.Text = Control.Text;
		}

		public QueryToolbarControls ToolbarControls
		{
			get { return toolbarControls; }
			set
			{
				toolbarControls = value;
				PerformRefreshControls();
			}
		}

		public event EventHandler NewRecordClick;
		public event EventHandler CloneRecordClick;
		public event EventHandler EditRecordClick;
		public event EventHandler DeleteRecordClick;
		public event EventHandler RefreshClick;
		public event EventHandler ChooseClick;
		public event EventHandler CloseClick;
		public event EventHandler<string> SearchTextChanged;

		private bool Has(QueryToolbarControls controls)
		{
			return (toolbarControls & controls) != 0;
		}

		/// <summary>
		/// Makes the strip's buttons again from ToolbarControls; buttons added by AddStripButton
		/// stay.
		/// </summary>
		public void PerformRefreshControls()
		{
			for (int i = strip.Items.Count - 1; i >= 0; i--)
			{
				if (strip.Items[i].Tag is QueryToolbarControls)
					strip.Items.RemoveAt(i);
			}
			captionLabel.Visible = Has(QueryToolbarControls.Caption | QueryToolbarControls.ToolbarLabel) || !string.IsNullOrEmpty(Control.Text);
			AddButton(QueryToolbarControls.New | QueryToolbarControls.Add | QueryToolbarControls.AddData | QueryToolbarControls.Plus | QueryToolbarControls.HasNew,
				"Naujas", (sender, e) => PerformNewRecord());
			AddButton(QueryToolbarControls.Edit, "Redaguoti", (sender, e) => PerformEditRecord());
			AddButton(QueryToolbarControls.Clone | QueryToolbarControls.Copy, "Kopijuoti", (sender, e) => PerformCloneRecord());
			AddButton(QueryToolbarControls.Delete, "Pasalinti", (sender, e) => PerformDeleteRecord());
			AddButton(QueryToolbarControls.Refresh | QueryToolbarControls.Reload | QueryToolbarControls.ReReadDataButton | QueryToolbarControls.HasRefresh,
				"KlevasWebMDIRefresh", (sender, e) => PerformRefreshData());
			AddButton(QueryToolbarControls.ChooseButton | QueryToolbarControls.HasChoose, "Pasirinkti", (sender, e) => ChooseClick?.Invoke(this, EventArgs.Empty));
			AddButton(QueryToolbarControls.HasClose, "Close", (sender, e) => CloseClick?.Invoke(this, EventArgs.Empty));
			if (Has(QueryToolbarControls.QuickFilter | QueryToolbarControls.QueryText | QueryToolbarControls.Search | QueryToolbarControls.Find | QueryToolbarControls.HasFind))
			{
				ToolStripTextBox search = new ToolStripTextBox { Tag = QueryToolbarControls.QueryText, Alignment = ToolStripItemAlignment.Right, AutoSize = false, Width = 150 };
				search.KeyDown += (sender, e) =>
				{
					if (e.KeyCode == Keys.Enter)
					{
						SearchTextChanged?.Invoke(this, search.Text);
						PerformRefreshData();
						e.Handled = e.SuppressKeyPress = true;
					}
				};
				strip.Items.Add(search);
			}
			strip.Visible = strip.Items.Count > 1 || captionLabel.Visible;
		}

		private void AddButton(QueryToolbarControls controls, string captionKey, EventHandler click)
		{
			if (!Has(controls))
				return;
			ToolStripButton button = new ToolStripButton(LangSys.GetString(captionKey)) { Tag = controls, DisplayStyle = ToolStripItemDisplayStyle.Text };
			// A strip button takes no focus: a cell still being edited in the list ends before the command
			// (once a row is removed its typed value would go to the record below).
			button.Click += (sender, e) =>
			{
				Control active = WinFormsWrappers.GetActiveControl(Control.FindForm());
				((active as IDataGridViewEditingControl)?.EditingControlDataGridView ?? active as DataGridView)?.EndEdit();
			};
			button.Click += click;
			strip.Items.Add(button);
		}

		public bool IsEditMode { get; set; }

		public IUiControl AddStripButton(Image image, EventHandler click, string toolTip)
		{
			Button button = new Button { Image = image, FlatStyle = FlatStyle.Flat, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
			button.FlatAppearance.BorderSize = 0;
			if (image == null)
				button.Text = toolTip ?? "";
			WinFormsControl<Button> result = new WinFormsControl<Button>(button) { ToolTipText = toolTip ?? "" };
			if (click != null)
				button.Click += click;
			strip.Items.Add(new ToolStripControlHost(button));
			strip.Visible = true;
			return result;
		}

		public void AddControl(IUiControl control)
		{
			Control native = control?.NativeControl as Control;
			if (native == null)
				return;
			native.Dock = isFooter ? DockStyle.Bottom : DockStyle.Top;
			Control.Controls.Add(native);
			native.BringToFront();
		}

		public void PerformNewRecord()
		{
			NewRecordClick?.Invoke(this, EventArgs.Empty);
		}

		public void PerformCloneRecord()
		{
			CloneRecordClick?.Invoke(this, EventArgs.Empty);
		}

		public void PerformEditRecord()
		{
			EditRecordClick?.Invoke(this, EventArgs.Empty);
		}

		public void PerformDeleteRecord()
		{
			DeleteRecordClick?.Invoke(this, EventArgs.Empty);
		}

		public void PerformRefreshData()
		{
			RefreshClick?.Invoke(this, EventArgs.Empty);
		}
	}
}
