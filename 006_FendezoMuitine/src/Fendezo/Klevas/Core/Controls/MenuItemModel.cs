using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// One item of a context menu: its caption, picture and the action it runs.
	/// </summary>
	public class MenuItemModel
	{
		public MenuItemModel(string caption) : this(caption, null, null)
		{
		}

		public MenuItemModel(string caption, Image image, Action action)
		{
			Caption = caption;
			Image = image;
			Action = action;
		}

		public string Caption { get; set; }

		public Image Image { get; set; }

		public Action Action { get; set; }

		/// <summary>
		/// Asked when the menu is shown; null means always enabled.
		/// </summary>
		public Func<bool> IsEnabledGetter { get; set; }
	}
}
