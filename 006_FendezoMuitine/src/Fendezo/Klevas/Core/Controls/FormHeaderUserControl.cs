using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The ribbon on top of a form: one main tab, to which the form adds panels and buttons made
	/// by GetEditButton and GetDropDownItemButton.
	/// </summary>
	public class FormHeaderUserControl
	{
		public Factory Factory { get; private set; }

		public IUiRibbon Ribbon { get; private set; }

		public IUiRibbonTab MainTab { get; private set; }

		/// <summary>
		/// Buttons are made small (image and text in a row) instead of large.
		/// </summary>
		public bool AlwaysShowSmallButtons { get; set; }

		public virtual void Initialize(Factory factory)
		{
			Factory = factory;
			Ribbon = factory.UserInterface.Toolbars.Ribbon;
			MainTab = factory.UserInterface.Toolbars.RibbonTab;
			Ribbon.UiTabs.Add(MainTab);
		}

		public virtual IUiControl GetControl()
		{
			return Ribbon;
		}

		/// <summary>
		/// A ribbon button running click; its tool tip is toolTip. Its callers tell whether it is an
		/// item of a drop-down (true) or a panel's button (false, as the lists' refresh buttons): it
		/// is enabled either way.
		/// </summary>
		public IUiRibbonButton GetEditButton(Image image, EventHandler click, string caption, string toolTip, bool isDropDownItem = false)
		{
			IUiRibbonButton button = Factory.UserInterface.Toolbars.RibbonButton;
			button.Text = caption ?? "";
			button.ToolTipText = toolTip ?? "";
			if (image != null)
				button.SmallImage = image;
			UiRibbonElementSizeMode size = AlwaysShowSmallButtons ? UiRibbonElementSizeMode.Medium : UiRibbonElementSizeMode.Large;
			button.UiMinSizeMode = size;
			button.UiMaxSizeMode = size;
			if (click != null)
				button.Click += click;
			return button;
		}

		/// <summary>
		/// A ribbon button that opens the list of its UiDropDownItems.
		/// </summary>
		public IUiRibbonButton GetDropDownButton(Image image, string caption, string toolTip, bool isEnabled = true)
		{
			IUiRibbonButton button = GetEditButton(image, null, caption, toolTip);
			button.Enabled = isEnabled;
			button.UiStyle = UiRibbonButtonStyle.DropDown;
			return button;
		}

		/// <summary>
		/// Releases the header's ribbon.
		/// </summary>
		public virtual void Dispose()
		{
			(Ribbon as IDisposable)?.Dispose();
		}

		/// <summary>
		/// An item for the drop-down list of a ribbon button.
		/// </summary>
		public IUiRibbonButton GetDropDownItemButton(Image image, EventHandler _eventHandler, string text, string toolTip = "", bool isEnabled = true)
		{
			EventHandler click = _eventHandler;
			IUiRibbonButton button = Factory.UserInterface.Toolbars.RibbonButton;
			button.Text = text ?? "";
			button.ToolTipText = toolTip ?? "";
			button.Enabled = isEnabled;
			if (image != null)
				button.SmallImage = image;
			button.UiMinSizeMode = UiRibbonElementSizeMode.Labeled;
			button.UiMaxSizeMode = UiRibbonElementSizeMode.Labeled;
			if (click != null)
				button.Click += click;
			return button;
		}
	}
}
