namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The picker controls; every property returns a new control.
	/// </summary>
	public class UiPickersFactory
	{
		public UiPickersFactory(Factory factory)
		{
			Factory = factory;
		}

		public Factory Factory { get; private set; }

		/// <summary>
		/// A picker whose list opens in the picker's own form.
		/// </summary>
		public IUiPickerControl CustomFormPicker
		{
			get { return new UiPickerBox(); }
		}

		/// <summary>
		/// A picker whose input takes any text; the list only offers values.
		/// </summary>
		public IUiPickerControl FreeTextPicker
		{
			get { return new UiPickerBox { SearchMode = PickerSearchMode.None }; }
		}

		/// <summary>
		/// A picker used as a cell editor of a list.
		/// </summary>
		public IUiPickerControl TextBoxPicker
		{
			get
			{
				UiPickerBox picker = new UiPickerBox();
				picker.SetParts(Factory.UserInterface.TextBoxes.TextBox, null, null);
				return picker;
			}
		}

		/// <summary>
		/// The container the list of a picker is placed in.
		/// </summary>
		public IUiPickerContainer PickerContainer
		{
			get { return new UiPickerContainer(); }
		}
	}
}
