/*
 * Binds a text box to a value. Typing raises a user change, reading converts the text to the bound
 * type, and showing formats dates and numbers with the invariant culture. Key presses before
 * EditableIntervalStart can be blocked, or typed characters upper-cased. Edit mode maps to
 * ReadOnly.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A bindable text box; dates are shown as yyyy-MM-dd, numbers with DecimalDigits digits after
	/// the point, and a comma is read as the point.
	/// </summary>
	public class WinFormsTextBoxBase<TControl> : WinFormsControl<TControl>, IUiBindableNumberTextBox
		where TControl : TextBoxBase
	{
		private bool isUpperCase;

		public WinFormsTextBoxBase(TControl control) : base(control)
		{
			// A value of -1 turns either feature off: no fixed digit count and no protected start.
			DecimalDigits = -1;
			EditableIntervalStart = -1;
			control.TextChanged += (sender, e) => OnUserValueChanged();
			control.KeyPress += (sender, e) =>
			{
				// Control characters such as Backspace pass through, so only printable keys are
				// refused before the editable start.
				if (EditableIntervalStart >= 0 && control.SelectionStart < EditableIntervalStart && !char.IsControl(e.KeyChar))
					e.Handled = true;
				else if (isUpperCase)
					e.KeyChar = char.ToUpper(e.KeyChar);
			};
		}

		public override int MaxLength
		{
			get { return Control.MaxLength; }
			// Zero or less becomes 32767, the TextBox default limit.
			set { Control.MaxLength = value > 0 ? value : 32767; }
		}

		public int DecimalDigits { get; set; }

		public override bool IsUpperCase
		{
			get { return isUpperCase; }
			set { isUpperCase = value; }
		}

		public virtual bool ShowScrollOnOverflow { get; set; }

		public int SelectionStart { get { return Control.SelectionStart; } set { Control.SelectionStart = value; } }

		public string OriginalText { get; set; }

		public int EditableIntervalStart { get; set; }

		public void SelectAll()
		{
			Control.SelectAll();
		}

		protected override void OnEnter()
		{
			if (SelectOnEntry)
				Control.BeginInvoke(new Action(Control.SelectAll));
		}

		protected override void OnEditModeChanged()
		{
			Control.ReadOnly = !IsEditMode;
		}

		protected override object ReadValue()
		{
			OriginalText = Control.Text;
			var type = GetBoundType();
			var target = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
			var text = Control.Text.Trim();
			if (target == null || target == typeof(string) || target == typeof(object) || text.Length == 0)
				return Control.Text;
			if (target == typeof(DateTime))
				return DateTime.Parse(text, CultureInfo.CurrentCulture);
			if (target == typeof(decimal) || target == typeof(double) || target == typeof(float))
				return decimal.Parse(text.Replace(" ", "").Replace("\u00a0", "").Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
			return text;
		}

		protected override void ShowValue(object value)
		{
			if (value is DateTime)
				Control.Text = ((DateTime)value).ToString(((DateTime)value).TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
			else if (DecimalDigits >= 0 && (value is decimal || value is double || value is float))
				Control.Text = Convert.ToDecimal(value).ToString("F" + DecimalDigits, CultureInfo.InvariantCulture);
			else
				base.ShowValue(value);
		}
	}
}

