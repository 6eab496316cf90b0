using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The control of a picker: an input, a button that opens the list, and the picked record's
	/// value as the bound value.
	/// </summary>
	public interface IUiPickerControl : IUiBindableControl
	{
		PickerSearchMode SearchMode { get; set; }

		bool IsBackPanelTransparent { get; set; }

		/// <summary>
		/// The input shows a goods code mask.
		/// </summary>
		bool IsGoodCodeMask { get; set; }

		/// <summary>
		/// The first character the user may edit in the input.
		/// </summary>
		int EditableIntervalStart { get; set; }

		/// <summary>
		/// While set, leaving the input does not validate it.
		/// </summary>
		bool CanSkipValidation { get; set; }

		/// <summary>
		/// The record the picker holds.
		/// </summary>
		object BindRecordValue { get; set; }

		/// <summary>
		/// Places the input, the shown value and the button made by the picker's model.
		/// </summary>
		void SetParts(IUiControl searchControl, IUiControl valueControl, IUiControl pickerButton);

		/// <summary>
		/// Opens the list (raises ShowListRequest).
		/// </summary>
		void PerformShowList();

		/// <summary>
		/// Raises the value change events for the current value.
		/// </summary>
		void OnValueChange();

		/// <summary>
		/// Raises Pick for the record taken by the picker.
		/// </summary>
		void PerformPick(object selectedRow);

		event EventHandler ShowListRequest;

		event EventHandler<PickEventArgs> Pick;
	}
}
