/*
 * Wraps a Windows Forms combo box so it binds to a field through the items it lists. ReadValue
 * turns the selected item's Key into the bound type, ShowValue picks the matching item, and
 * SetItems reloads the list while keeping the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A drop-down list of EnumerationItems; the value is the chosen item's Key, found again by
	/// equal value or equal text of the key.
	/// </summary>
	public class WinFormsComboBox : WinFormsControl<ComboBox>, IUiItemsControl
	{
		public WinFormsComboBox(ComboBox control) : base(control)
		{
			// DropDownList lets the user pick only from the list and never type a value.
			control.DropDownStyle = ComboBoxStyle.DropDownList;
			// SelectionChangeCommitted fires only on user choices, so setting the selection from
			// ShowValue does not report a user change.
			control.SelectionChangeCommitted += (sender, e) =>
			{
				OnUserValueChanged();
				Validate();
			};
		}

		public EnumerationItem SelectedItem { get { return Control.SelectedItem as EnumerationItem; } }

		public void SetItems(IEnumerable<EnumerationItem> items)
		{
			// The value is read before the list is cleared and shown again afterwards, so a key
			// that is still present stays selected; if it is gone, nothing is selected.
			var value = ReadValue();
			Control.BeginUpdate();
			Control.Items.Clear();
			foreach (var item in items ?? Enumerable.Empty<EnumerationItem>())
				Control.Items.Add(item);
			Control.EndUpdate();
			ShowValue(value);
		}

		protected override void OnEditModeChanged()
		{
			// Outside edit mode, the whole list is disabled.
			Control.Enabled = IsEditMode;
		}

		protected override object ReadValue()
		{
			var key = SelectedItem?.Key;
			var type = GetBoundType();
			if (key == null || type == null)
				return key;
			return ConvertValue(key, type);
		}

		protected override void ShowValue(object value)
		{
			var items = Control.Items.Cast<EnumerationItem>().ToList();
			// Exact key equality is tried first, then the trimmed text is compared ignoring case.
			// For example, the value "5 " finds an item with key 5 on the second pass. A null
			// value matches only an item whose key is null.
			var item = items.FirstOrDefault(candidate => Equals(candidate.Key, value))
				?? items.FirstOrDefault(candidate => value != null && string.Equals(Convert.ToString(candidate.Key)?.Trim(), Convert.ToString(value).Trim(), StringComparison.OrdinalIgnoreCase));
			Control.SelectedItem = item;
		}
	}
}
