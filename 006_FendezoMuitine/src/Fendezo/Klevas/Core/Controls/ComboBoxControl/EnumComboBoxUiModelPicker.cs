/*
 * Offers a fixed list of items in a drop-down whose chosen Key is the picker's value. The
 * drop-down is made only on the first GetControl; until then the value lives in the base binding
 * or in unboundValue, and the binding calls reach the drop-down only once it exists.
 */
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Klevas.Core.Controls.ComboBoxControl
{
	/// <summary>
	/// A picker that chooses from a fixed list in a drop-down: the bound member takes the Key of
	/// the item chosen.
	/// </summary>
	public class EnumComboBoxUiModelPicker : UiModelPickerDescriptor
	{
		private readonly List<EnumerationItem> items;
		private IUiItemsControl comboBox;
		private object unboundValue;

		public EnumComboBoxUiModelPicker(IEnumerable<EnumerationItem> items)
		{
			// A null list becomes empty; ToList copies the items, so later changes to the caller's
			// sequence do not reach the drop-down.
			this.items = items?.ToList() ?? new List<EnumerationItem>();
		}

		public IEnumerable<EnumerationItem> Items => items;

		/// <summary>
		/// The Key chosen; without a binding it is kept by the drop-down itself.
		/// </summary>
		public new object BindValue
		{
			get
			{
				if (BindingObject != null)
					return base.BindValue;
				// Once the drop-down exists it holds the unbound value, so unboundValue may be
				// stale.
				return comboBox != null ? comboBox.Value : unboundValue;
			}
			set
			{
				if (BindingObject != null)
					base.BindValue = value;
				else
					unboundValue = value;
				if (comboBox != null)
					comboBox.Value = value;
			}
		}

		public override IUiControl GetControl()
		{
			// Made once; every later call returns the same drop-down.
			if (comboBox != null)
				return comboBox;
			comboBox = Factory.UserInterface.ComboBoxes.ComboBox;
			comboBox.Model = this;
			comboBox.LetEmptyValue = LetEmptyValue;
			comboBox.SetItems(items);
			// A binding wins over a stored unbound value.
			if (BindingObject != null)
				comboBox.SetBinding(BindingObject, BindingMember);
			else if (unboundValue != null)
				comboBox.Value = unboundValue;
			return comboBox;
		}

		public override void SetBinding(object sourceObject, string sourceProperty)
		{
			base.SetBinding(sourceObject, sourceProperty);
			comboBox?.SetBinding(sourceObject, sourceProperty);
		}

		public override void ResetBinding(object dataSource = null)
		{
			// Rebinds to the object the getter takes from the new data source; otherwise it only
			// rereads the current binding.
			if (dataSource != null && BindingObjectGetter != null)
				SetBinding(BindingObjectGetter(dataSource), BindingMember);
			else
				comboBox?.UpdateBinding();
		}

		public override void WriteBinding()
		{
			comboBox?.WriteBinding();
		}

		public override void UpdateBinding()
		{
			comboBox?.UpdateBinding();
		}
	}
}
