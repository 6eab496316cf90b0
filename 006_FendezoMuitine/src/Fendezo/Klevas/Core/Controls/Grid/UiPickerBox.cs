using System;
using System.Windows.Forms;
using Fendezo.Muitine.Core.View;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The Windows Forms picker: a panel holding the picker's input, the picked record's text and
	/// the button. The button and F3 in the input open the list; the input's value is the bound
	/// value.
	/// </summary>
	public class UiPickerBox : WinFormsContainer<TableLayoutPanel>, IUiPickerControl
	{
		private IUiBindableControl input;

		public UiPickerBox() : base(new TableLayoutPanel { RowCount = 1, ColumnCount = 0, Margin = Padding.Empty, Padding = Padding.Empty })
		{
			SearchMode = PickerSearchMode.Default;
		}

		public PickerSearchMode SearchMode { get; set; }

		public bool IsBackPanelTransparent
		{
			get { return Control.BackColor == System.Drawing.Color.Transparent; }
			set { Control.BackColor = value ? System.Drawing.Color.Transparent : System.Drawing.SystemColors.Control; }
		}

		public bool IsGoodCodeMask { get; set; }

		public int EditableIntervalStart { get; set; }

		public bool CanSkipValidation { get; set; }

		public object BindRecordValue { get; set; }

		public event EventHandler ShowListRequest;

		public event EventHandler<PickEventArgs> Pick;

		public void SetParts(IUiControl searchControl, IUiControl valueControl, IUiControl pickerButton)
		{
			Control.SuspendLayout();
			var size = System.Drawing.Size.Empty;
			foreach (IUiControl part in new[] { searchControl, valueControl, pickerButton })
			{
				if (part == null)
					continue;
				// The input takes the width the picker is given; the other parts keep their own.
				var native = (Control)part.NativeControl;
				native.Margin = Padding.Empty;
				size = new System.Drawing.Size(size.Width + native.Width, Math.Max(size.Height, native.Height));
				if (part == searchControl)
					native.Dock = DockStyle.Fill;
				Control.ColumnCount++;
				Control.ColumnStyles.Add(part == searchControl ? new ColumnStyle(SizeType.Percent, 100) : new ColumnStyle(SizeType.AutoSize));
				AddControl(part);
			}
			Control.ResumeLayout();
			Control.Size = size;
			input = searchControl as IUiBindableControl;
			if (input != null)
			{
				input.KeyPressed += (sender, e) =>
				{
					// A model that opens its list on F3 itself marks the key handled (one list, not two).
					if (e is KeyPressedEventArgs keyArgs && keyArgs.KeyPressedChar == "F3" && !keyArgs.Handled && SearchMode != PickerSearchMode.None)
					{
						keyArgs.Handled = true;
						PerformShowList();
					}
				};
				input.ValueChanged += (sender, e) => OnValueChange();
			}
			if (pickerButton != null)
			{
				pickerButton.Click += (sender, e) => PerformShowList();
				// A box too narrow for its input and button (box 1's 26 pixels) shows the input alone;
				// F3 or a code not in the list opens the list.
				var button = (Control)pickerButton.NativeControl;
				Control.SizeChanged += (sender, e) => button.Visible = Control.Width >= 2 * button.Width;
			}
		}

		public override bool ReadOnly
		{
			get { return input?.ReadOnly ?? base.ReadOnly; }
			set
			{
				base.ReadOnly = value;
				if (input != null)
					input.ReadOnly = value;
			}
		}

		/// <summary>
		/// The input takes the keyboard: the panel holding it takes none (Mono gives it the focus,
		/// and keys typed then went nowhere).
		/// </summary>
		public override bool Focus()
		{
			return input?.Focus() ?? base.Focus();
		}

		public void PerformShowList()
		{
			ShowListRequest?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows the bound value again and writes it back, which raises the value change events.
		/// </summary>
		public void OnValueChange()
		{
			input?.UpdateBinding();
			WriteBinding(true);
		}

		public void PerformPick(object selectedRow)
		{
			Pick?.Invoke(this, new PickEventArgs(selectedRow));
		}

		protected override object ReadValue()
		{
			return input != null ? input.Value : BindRecordValue;
		}

		protected override void ShowValue(object value)
		{
			if (input != null && !ReferenceEquals(input.BindingObject, BindingObject))
				input.Value = value;
		}
	}
}
