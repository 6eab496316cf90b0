using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A ribbon button: large with the image above the text, otherwise small with the image
	/// beside it. With drop-down items, a click opens them as a menu.
	/// </summary>
	public class WinFormsRibbonButton : WinFormsRibbonItem<Button>, IUiRibbonButton
	{
		private readonly WinFormsItemCollection<IUiRibbonItem> dropDownItems;

		public WinFormsRibbonButton(Button control) : base(control)
		{
			control.FlatStyle = FlatStyle.Flat;
			control.FlatAppearance.BorderSize = 0;
			control.AutoSize = true;
			control.Margin = new Padding(1);
			dropDownItems = new WinFormsItemCollection<IUiRibbonItem>((index, item) => { }, item => { });
			// A click takes no focus (TakeNoFocus): what was typed in the box that keeps it on the button's own
			// window (a dialog's list cell) is taken before the command runs.
			control.MouseDown += (sender, e) =>
				(WinFormsWrappers.Get(WinFormsWrappers.GetActiveControl(control.FindForm())) as IUiBindableControl)?.Validate();
			OnSizeModeChanged();
		}

		/// <summary>
		/// A button with drop-down items opens them; a drop-down one (Naujas of an archive) does
		/// nothing else, its items being its commands.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (dropDownItems.Count > 0)
			{
				BuildMenu().Show(Control, new Point(0, Control.Height));
				if (UiStyle == UiRibbonButtonStyle.Dropdown || UiStyle == UiRibbonButtonStyle.DropDown)
					return;
			}
			base.OnClick(e);
		}

		public UiRibbonButtonStyle UiStyle { get; set; }

		public IList<IUiRibbonItem> UiDropDownItems { get { return dropDownItems; } }

		public override Image Image
		{
			get { return base.Image; }
			set
			{
				base.Image = value;
				OnSizeModeChanged();
			}
		}

		protected override void OnSizeModeChanged()
		{
			var large = UiMaxSizeMode == UiRibbonElementSizeMode.Large;
			Control.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
			Control.Image = large ? base.Image : (SmallImage ?? base.Image);
			Control.MinimumSize = large ? new Size(50, 60) : Size.Empty;
		}

		private ContextMenuStrip BuildMenu()
		{
			var menu = new ContextMenuStrip();
			foreach (var item in dropDownItems)
			{
				if (!item.Visible)
					continue;
				var button = item as WinFormsRibbonButton;
				if (button == null)
				{
					menu.Items.Add(new ToolStripSeparator());
					continue;
				}
				if (button.IsEnabledGetter != null)
					button.Enabled = button.IsEnabledGetter();
				var menuItem = new ToolStripMenuItem(button.Text, button.SmallImage ?? button.Image) { Enabled = button.Enabled, ToolTipText = button.ToolTipText };
				// An item with items of its own opens them beside it (its button is on no form).
				if (button.dropDownItems.Count > 0)
					menuItem.DropDown = button.BuildMenu();
				else
					menuItem.Click += (sender, e) => button.Control.PerformClick();
				menu.Items.Add(menuItem);
			}
			return menu;
		}
	}
}
