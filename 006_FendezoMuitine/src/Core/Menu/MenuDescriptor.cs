/*
 * Builds the menu and removes every bar whose key appears in the current user's restrictions. Keys
 * with no matching bar are skipped, and a missing environment or user manager leaves the menu
 * whole.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Menu
{
    public class MenuDescriptor : MenuDescriptorCore
    {
        /// <summary>
        /// The constructor is protected, so callers go through Create, which applies the
        /// restrictions.
        /// </summary>
        protected MenuDescriptor(Factory factory, bool createModulesMenu = true, bool removeNotImplemented = false)
              : base(factory, createModulesMenu, removeNotImplemented)
        { }

        public static MenuDescriptorCore Create(Factory factory, bool createModulesMenu = true, bool removeNotImplemented = false)
        {
            MenuDescriptorCore menu = new MenuDescriptor(factory, createModulesMenu, removeNotImplemented);
            // The bars closed to the user (Vartotojai > Apribojimai) are left out.
            foreach (var key in MuitineApplication.Environment?.UserManager?.Restrictions ?? new string[0])
            {
                var bar = menu.Find(key);
                if (bar != null) menu.Remove(bar);
            }
            return menu;
        }
    }
}
