using System.Drawing;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The control factories of a toolkit, grouped by kind. Every property of a group returns a
	/// new control.
	/// </summary>
	public abstract class UiUserInterface
	{
		protected UiUserInterface(Factory factory)
		{
			Factory = factory;
			Lists = new UiListsFactory(factory);
			Pickers = new UiPickersFactory(factory);
		}

		public Factory Factory { get; private set; }

		public UiListsFactory Lists { get; private set; }

		public UiPickersFactory Pickers { get; private set; }

		public abstract UiTextBoxesFactory TextBoxes { get; }

		public abstract UiCheckBoxesFactory CheckBoxes { get; }

		public abstract UiComboBoxesFactory ComboBoxes { get; }

		public abstract UiContainersFactory Containers { get; }

		public abstract UiButtonsFactory Buttons { get; }

		public abstract UiToolbarsFactory Toolbars { get; }

		public abstract UiNumberBoxesFactory NumberBoxes { get; }

		public abstract UiMoneyBoxesFactory MoneyBoxes { get; }

		public abstract UiDateTimeBoxesFactory DateTimeBoxes { get; }

		public abstract UiFilePickersFactory FilePickers { get; }

		public abstract UiWebBrowsersFactory WebBrowsers { get; }

		public abstract UiPicturesFactory Pictures { get; }

		public abstract UiOptionGroupsFactory OptionGroups { get; }

		public abstract UiFormsFactory Forms { get; }

		/// <summary>
		/// The colour selected rows and focused fields are drawn with.
		/// </summary>
		public abstract Color HighlightColor { get; }
	}
}
