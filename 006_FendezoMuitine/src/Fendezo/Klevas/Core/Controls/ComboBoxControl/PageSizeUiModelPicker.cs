using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Klevas.Core.Controls.ComboBoxControl
{
	/// <summary>
	/// A picker of paper sizes: a drop-down of ListData (every paper kind by default) whose
	/// chosen Key is the bound value.
	/// </summary>
	public class PageSizeUiModelPicker : UiModelPickerDescriptor
	{
		public PageSizeUiModelPicker()
		{
			ListData = Enum.GetValues(typeof(PaperKind)).Cast<PaperKind>()
				.Where(kind => kind != PaperKind.Custom)
				.Select(kind => new KeyDescriptorPair<PaperKind>(kind, kind.ToString()))
				.ToList();
		}

		public List<KeyDescriptorPair<PaperKind>> ListData { get; private set; }

		/// <summary>
		/// The input of the picker is the drop-down itself.
		/// </summary>
		public override IUiControl GetSearchControl()
		{
			IUiItemsControl comboBox = Factory.UserInterface.ComboBoxes.ComboBox;
			comboBox.SetItems(ListData.Select(pair => new EnumerationItem(pair.Key, sender => pair.Description)));
			if (BindingObject != null)
				comboBox.SetBinding(BindingObject, BindingMember);
			return comboBox;
		}

		public override IUiControl GetValueControl()
		{
			return null;
		}

		public override IUiControl GetPickerButton()
		{
			return null;
		}
	}
}
