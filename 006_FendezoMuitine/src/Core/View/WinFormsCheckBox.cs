/*
 * Wraps a check box as a bindable control: the tick is read in the bound member's type and written
 * to it as soon as the user changes it.
 */
using System;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A check box bound to a bool (or a number, 1 for checked).
	/// </summary>
	public class WinFormsCheckBox : WinFormsControl<CheckBox>
	{
		public WinFormsCheckBox(CheckBox control) : base(control)
		{
			// OnUserValueChanged marks the value dirty, without which Validate writes nothing; so
			// the member is written at the click, not when the box is left.
			control.CheckedChanged += (sender, e) =>
			{
				OnUserValueChanged();
				Validate();
			};
		}

		/// <summary>
		/// A check box shows its caption as its own text.
		/// </summary>
		public override string Caption
		{
			get { return Control.Text; }
			set { Control.Text = value ?? ""; }
		}

		protected override void OnEditModeChanged()
		{
			Control.AutoCheck = IsEditMode;
		}

		protected override object ReadValue()
		{
			var type = GetBoundType();
			// Unbound, the tick reads as a bool; a nullable type reads as its underlying type, so
			// for int? a tick gives 1.
			var target = type == null ? typeof(bool) : Nullable.GetUnderlyingType(type) ?? type;
			if (target == typeof(bool) || target == typeof(object))
				return Control.Checked;
			if (target == typeof(string))
				return Control.Checked ? "1" : "0";
			return Convert.ChangeType(Control.Checked ? 1 : 0, target);
		}

		protected override void ShowValue(object value)
		{
			// Null unchecks; text checks only as "1" or "true" in any case; a number checks when
			// non-zero, so 2.5 checks and 0 unchecks.
			if (value == null)
				Control.Checked = false;
			else if (value is bool)
				Control.Checked = (bool)value;
			else if (value is string)
				Control.Checked = (string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
			else
				Control.Checked = Convert.ToDecimal(value) != 0;
		}
	}
}
