using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Menu
{
    /// <summary>
    /// The program's menu as data; the main window draws it. It is built when made: the program's
    /// commands factory, then (createModulesMenu) every active module's, each define their bars,
    /// then their commands, then make a last pass (AfterDefineMenu). An item whose parent bar does
    /// not exist is left out; removeNotImplemented leaves out commands without an action (and
    /// without items of their own).
    /// </summary>
    public class MenuDescriptorCore
    {
        public const string QuickAccessBar = "QuickAccess";

        private readonly Dictionary<string, MenuItemDescriptor> itemsByKey = new Dictionary<string, MenuItemDescriptor>();
        private int separatorCount = 0;

        public MenuDescriptorCore(Factory factory, bool createModulesMenu = true, bool removeNotImplemented = false)
        {
            Factory = factory;
            CreateModulesMenu = createModulesMenu;
            RemoveNotImplemented = removeNotImplemented;
            Items = new List<MenuItemDescriptor>();

            AddBar("", QuickAccessBar, "");
            Build();
        }

        public Factory Factory { get; private set; }

        public bool CreateModulesMenu { get; private set; }

        public bool RemoveNotImplemented { get; private set; }

        /// <summary>
        /// The top bars in their order.
        /// </summary>
        public List<MenuItemDescriptor> Items { get; private set; }

        protected virtual IEnumerable<ModelCommandsFactoryCore> GetCommandsFactories()
        {
            var root = FendezoApplication.EnvironmentCore?.Application?.CommandsFactory;
            if (root == null) yield break;

            yield return root;
            if (!CreateModulesMenu || root.Modules == null) yield break;

            foreach (var module in root.Modules.List.Where(item => item.IsActive))
            {
                if (module.Factory != null && module.Factory != root) yield return module.Factory;
            }
        }

        private void Build()
        {
            var factories = GetCommandsFactories().ToList();
            foreach (var factory in factories) factory.DefineMenuBars(this);
            foreach (var factory in factories) factory.DefineMenuCommands(this);
            foreach (var factory in factories) factory.AfterDefineMenu(this);

            if (RemoveNotImplemented)
            {
                foreach (var item in itemsByKey.Values.Where(item => item.Type == MenuItemType.Command && item.Action == null && item.Items.Count == 0).ToList())
                    Remove(item);
            }
        }

        public MenuItemDescriptor Find(string key)
        {
            MenuItemDescriptor item;
            return key != null && itemsByKey.TryGetValue(key, out item) ? item : null;
        }

        public MenuItemDescriptor AddBar(string parentKey, string key, string caption, Image image = null, bool isMediumSize = false, Func<bool> isEnabledGetter = null)
        {
            bool isNew;
            var item = Add(parentKey, MenuItemType.Bar, key, caption, out isNew);
            if (item == null || !isNew) return item;
            item.Image = image;
            item.IsMediumSize = isMediumSize;
            item.IsEnabledGetter = isEnabledGetter;
            return item;
        }

        /// <summary>
        /// isEnabled, isActiveMethod and isActive are isEnabledGetter under the names some
        /// modules use: the command is enabled while the getter gives true.
        /// </summary>
        public MenuItemDescriptor AddCommand(string parentKey, string key, string caption, Action action = null, Image image = null, bool isMediumSize = false, Func<bool> isEnabledGetter = null, UiKeys shortcutKeys = UiKeys.None,
            Func<bool> isEnabled = null, Func<bool> isActiveMethod = null, Func<bool> isActive = null)
        {
            bool isNew;
            var item = Add(parentKey, MenuItemType.Command, key, caption, out isNew);
            if (item == null) return null;
            item.Action = action;
            item.Image = image;
            item.IsMediumSize = isMediumSize;
            item.IsEnabledGetter = isEnabledGetter ?? isEnabled ?? isActiveMethod ?? isActive;
            item.ShortcutKeys = shortcutKeys;
            return item;
        }

        public MenuItemDescriptor AddSeparator(string parentKey, string key = "", string caption = "")
        {
            if (String.IsNullOrEmpty(key)) key = "Separator" + (++separatorCount);
            bool isNew;
            return Add(parentKey, MenuItemType.Separator, key, caption, out isNew);
        }

        /// <summary>
        /// Puts the item right after the other one, among the other one's siblings.
        /// </summary>
        public void MoveItemAfter(string key, string afterKey)
        {
            Move(key, afterKey, 1);
        }

        /// <summary>
        /// Puts the item right before the other one, among the other one's siblings.
        /// </summary>
        public void MoveItemBefore(string key, string beforeKey)
        {
            Move(key, beforeKey, 0);
        }

        public void Remove(MenuItemDescriptor item)
        {
            GetSiblings(item.Parent).Remove(item);
            itemsByKey.Remove(item.Key);
            foreach (var child in item.Items.ToList()) Remove(child);
        }

        private MenuItemDescriptor Add(string parentKey, MenuItemType type, string key, string caption, out bool isNew)
        {
            isNew = false;
            MenuItemDescriptor parent = null;
            if (!String.IsNullOrEmpty(parentKey))
            {
                parent = Find(parentKey);
                if (parent == null) return null;
            }

            string fullKey = String.IsNullOrEmpty(parentKey) || key.StartsWith(parentKey + ".") ? key : ModelCommandsFactoryCore.GetFullKey(parentKey, key);
            var item = new MenuItemDescriptor(type, fullKey, caption) { Parent = parent };

            // A bar defined again is the same bar; an item defined again takes the old one's place.
            var existing = Find(fullKey);
            if (existing != null)
            {
                if (existing.Type == MenuItemType.Bar && type == MenuItemType.Bar) return existing;

                var existingSiblings = GetSiblings(existing.Parent);
                int index = existingSiblings.IndexOf(existing);
                Remove(existing);
                if (existing.Parent == parent)
                {
                    existingSiblings.Insert(index, item);
                    itemsByKey[fullKey] = item;
                    isNew = true;
                    return item;
                }
            }

            GetSiblings(parent).Add(item);
            itemsByKey[fullKey] = item;
            isNew = true;
            return item;
        }

        private void Move(string key, string otherKey, int offset)
        {
            var item = Find(key);
            var other = Find(otherKey);
            if (item == null || other == null || item == other) return;

            GetSiblings(item.Parent).Remove(item);
            var siblings = GetSiblings(other.Parent);
            siblings.Insert(siblings.IndexOf(other) + offset, item);
            item.Parent = other.Parent;
        }

        private List<MenuItemDescriptor> GetSiblings(MenuItemDescriptor parent)
        {
            return parent == null ? Items : parent.Items;
        }
    }
}
