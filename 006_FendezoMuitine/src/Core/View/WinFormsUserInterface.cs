/*
 * Supplies the Windows Forms factory for every kind of control, plus the system highlight colour.
 * Each factory is built once in the constructor and returned by a get-only override.
 */
using System.Drawing;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsUserInterface : UiUserInterface
	{
		public WinFormsUserInterface(Factory factory) : base(factory)
		{
			TextBoxes = new WinFormsTextBoxesFactory();
			NumberBoxes = new WinFormsNumberBoxesFactory();
			MoneyBoxes = new WinFormsMoneyBoxesFactory();
			DateTimeBoxes = new WinFormsDateTimeBoxesFactory();
			CheckBoxes = new WinFormsCheckBoxesFactory();
			ComboBoxes = new WinFormsComboBoxesFactory();
			Buttons = new WinFormsButtonsFactory();
			Containers = new WinFormsContainersFactory();
			Pictures = new WinFormsPicturesFactory();
			FilePickers = new WinFormsFilePickersFactory();
			// Toolbars must be assigned before Forms, because the forms factory is given the
			// toolbars factory; swapping these lines would pass null.
			Toolbars = new WinFormsToolbarsFactory();
			Forms = new WinFormsFormsFactory(Toolbars);
			WebBrowsers = new WinFormsWebBrowsersFactory();
			OptionGroups = new WinFormsOptionGroupsFactory();
		}

		/// <summary>
		/// Get-only auto properties can be assigned only in the constructor, so the factories never
		/// change after construction.
		/// </summary>
		public override UiTextBoxesFactory TextBoxes { get; }

		public override UiNumberBoxesFactory NumberBoxes { get; }

		public override UiMoneyBoxesFactory MoneyBoxes { get; }

		public override UiDateTimeBoxesFactory DateTimeBoxes { get; }

		public override UiCheckBoxesFactory CheckBoxes { get; }

		public override UiComboBoxesFactory ComboBoxes { get; }

		public override UiButtonsFactory Buttons { get; }

		public override UiContainersFactory Containers { get; }

		public override UiPicturesFactory Pictures { get; }

		public override UiFilePickersFactory FilePickers { get; }

		public override UiFormsFactory Forms { get; }

		public override UiToolbarsFactory Toolbars { get; }

		public override UiWebBrowsersFactory WebBrowsers { get; }

		public override UiOptionGroupsFactory OptionGroups { get; }

		/// <summary>
		/// Follows the system colour scheme rather than a fixed colour.
		/// </summary>
		public override Color HighlightColor { get { return SystemColors.Highlight; } }
	}
}
