using System;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Klevas.Core.Menu
{
    /// <summary>
    /// The menu commands of a module (or of the program when given all modules): MenuDescriptorCore
    /// asks it for its bars, its commands and a last pass over the whole menu.
    /// </summary>
    public class ModelCommandsFactoryCore
    {
        public ModelCommandsFactoryCore(ModulesControllerCore modules)
        {
            Modules = modules;
        }

        public ModulesControllerCore Modules { get; private set; }

        /// <summary>
        /// The key of an item under a bar: "bar.key".
        /// </summary>
        public static string GetFullKey(string parentKey, string key)
        {
            if (String.IsNullOrEmpty(parentKey)) return key;
            return parentKey + "." + key;
        }

        public virtual void DefineMenuBars(MenuDescriptorCore menu)
        {
        }

        public virtual void DefineMenuCommands(MenuDescriptorCore menu)
        {
        }

        /// <summary>
        /// Runs once every module defined its bars and commands, to move or change items.
        /// </summary>
        public virtual void AfterDefineMenu(MenuDescriptorCore menu)
        {
        }

        /// <summary>
        /// Runs once the main window is shown.
        /// </summary>
        public virtual void AfterMainFormShown()
        {
        }

        /// <summary>
        /// The query templates (lists and reports) the module brings.
        /// </summary>
        public virtual List<QueryTemplateCore> GetQueryTemplatesList()
        {
            return new List<QueryTemplateCore>();
        }

        /// <summary>
        /// Builds the form and opens it as a child of the main window.
        /// </summary>
        public void ShowMdiForm(Func<UiModelForm> formCreateFunction)
        {
            UiSystem.ShowForm(() =>
            {
                var form = formCreateFunction();
                form.Initialize(UiSystem.Instance.Factory);
                return (IUiForm)form.GetControl();
            });
        }
    }
}
