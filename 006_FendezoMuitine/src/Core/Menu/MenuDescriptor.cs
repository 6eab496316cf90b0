using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;

namespace Fendezo.Muitine.Core.Menu
{
    /// <summary>
    /// Thin subclass whose only role is to let Create return a menu built with the core defaults.
    /// </summary>
    public class MenuDescriptor : MenuDescriptorCore
    {
        protected MenuDescriptor(Factory factory, bool createModulesMenu = true, bool removeNotImplemented = false)
              : base(factory, createModulesMenu, removeNotImplemented)
        { }

        /// <summary>
        /// Returns the base type so callers stay independent of this subclass.
        /// </summary>
        public static MenuDescriptorCore Create(Factory factory, bool createModulesMenu = true, bool removeNotImplemented = false)
        {
            MenuDescriptorCore menu = new MenuDescriptor(factory, createModulesMenu, removeNotImplemented);
            return menu;
        }
    }
}
