/*
 * Stacks radio buttons in a flow panel and binds the group to one integer. The value read is the
 * checked button's position plus SelectionStart, and a shown value checks the button at that
 * offset. Buttons follow the control's edit mode, and checking one reports a user change and
 * validates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Option buttons bound to one number: SelectionStart for the first option, counting up.
	/// </summary>
	public class WinFormsOptionGroup : WinFormsControl<FlowLayoutPanel>, IUiOptionControl
	{
		private readonly List<RadioButton> options = new List<RadioButton>();

		public WinFormsOptionGroup(FlowLayoutPanel control) : base(control)
		{
			control.AutoSize = true;
			control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			control.FlowDirection = FlowDirection.TopDown;
			control.WrapContents = false;
		}

		public int SelectionStart { get; set; }

		public bool IsHorizontalFlow
		{
			get { return Control.FlowDirection == FlowDirection.LeftToRight; }
			set { Control.FlowDirection = value ? FlowDirection.LeftToRight : FlowDirection.TopDown; }
		}

		public void Add(string caption)
		{
			// A null caption adds a hidden button that still takes a position, so later options
			// keep their numbers.
			var option = new RadioButton { Text = caption ?? "", AutoSize = true, Visible = caption != null, Enabled = IsEditMode };
			option.CheckedChanged += (sender, e) =>
			{
				// CheckedChanged fires both for the button losing the check and for the one
				// gaining it; only the gaining button reports.
				if (!option.Checked)
					return;
				OnUserValueChanged();
				Validate();
			};
			options.Add(option);
			Control.Controls.Add(option);
		}

		protected override void OnEditModeChanged()
		{
			foreach (var option in options)
				option.Enabled = IsEditMode;
		}

		protected override object ReadValue()
		{
			var index = options.FindIndex(option => option.Checked);
			// Example: with SelectionStart 1 and the third button checked, the index is 2 and the
			// value 3; bound to string this returns "3", and bound to decimal it returns 3m.
			int? value = index < 0 ? (int?)null : SelectionStart + index;
			var type = GetBoundType();
			if (value == null || type == null)
				return value;
			var target = Nullable.GetUnderlyingType(type) ?? type;
			if (target == typeof(string))
				return value.Value.ToString();
			return target == typeof(object) ? value : Convert.ChangeType(value.Value, target);
		}

		protected override void ShowValue(object value)
		{
			int number;
			// A value whose text is not an integer, or that falls outside the buttons, leaves
			// every button unchecked.
			var index = value != null && int.TryParse(Convert.ToString(value), out number) ? number - SelectionStart : -1;
			for (int i = 0; i < options.Count; i++)
				options[i].Checked = i == index;
		}
	}
}
