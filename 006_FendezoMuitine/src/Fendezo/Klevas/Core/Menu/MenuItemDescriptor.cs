using System;
using System.Collections.Generic;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Menu
{
    /// <summary>
    /// One item of the menu: a bar (holding items), a command or a separator. Key is the full key
    /// ("bar.sub.key").
    /// </summary>
    public class MenuItemDescriptor
    {
        public MenuItemDescriptor(MenuItemType type, string key, string caption)
        {
            Type = type;
            Key = key;
            Caption = caption;
            Items = new List<MenuItemDescriptor>();
        }

        public MenuItemType Type { get; private set; }

        public string Key { get; private set; }

        public string Caption { get; set; }

        public MenuItemDescriptor Parent { get; internal set; }

        public Image Image { get; set; }

        public Action Action { get; set; }

        /// <summary>
        /// The item is drawn in the medium size (small picture beside the caption).
        /// </summary>
        public bool IsMediumSize { get; set; }

        /// <summary>
        /// Asked before the item is shown; null means always enabled.
        /// </summary>
        public Func<bool> IsEnabledGetter { get; set; }

        public UiKeys ShortcutKeys { get; set; }

        public List<MenuItemDescriptor> Items { get; private set; }

        public bool IsEnabled => IsEnabledGetter == null || IsEnabledGetter();
    }
}
