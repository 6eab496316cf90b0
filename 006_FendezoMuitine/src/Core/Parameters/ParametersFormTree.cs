/*
 * Builds the parameters screen: a list-with-preview form whose rows come from a tree made by
 * ParametersFormTree.Create in Parameters mode, and a page-data type that builds titles. It also
 * defines three root tree nodes that differ only in key, caption and access level. Each root node
 * fills itself with one subtree per active application module, reading module state from
 * MuitineApplication.Environment when Populate runs.
 */
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Module;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Dtar;

namespace Fendezo.Muitine.Core.Parameters
{
    public class ParametersFormUiModelListWithPreviewForm : ParametersFormUiModelListWithPreviewFormCore
    {
        public ParametersFormUiModelListWithPreviewForm() : base()
        {
        }

        /// <summary>
        /// Hands tree construction to ParametersFormTree.Create and asks for the Parameters
        /// collection mode.
        /// </summary>
        public override ParametersModuleTree GetParametersTree()
        {
            return ParametersFormTree.Create(ParametersFormTreeCollectionMode.Parameters);
        } 

        /// <summary>
        /// Returns null instead of a control, so the base form gets no export button control.
        /// </summary>
        protected override Klevas.Core.Controls.IUiControl GetExportButton()
        {
            return null;
        }

        /// <summary>
        /// Finds the first grid row whose node is selectable and whose runtime type equals type
        /// exactly, so subclasses do not match. It makes that row the active row and then raises
        /// the list-updated notification. If no row matches, FirstOrDefault gives null and
        /// ActiveRow is cleared.
        /// </summary>
        internal async void ActivatePageData(System.Type type)
        {
            // Every row's Data must implement ITreeNode, because the direct cast throws otherwise.
            // IsSelectable is tested first, so the type comparison only runs for selectable rows.
            var recordRow = ((UiModelListWithPreviewDescriptor)Descriptor).ListDescriptor.GridContents.Data.Rows.FirstOrDefault(item => ((ITreeNode)item.Data).IsSelectable && item.Data.GetType() == type);

            await System.Threading.Tasks.Task.CompletedTask;

            ((UiModelListWithPreviewDescriptor)Descriptor).ListDescriptor.GridContents.ActiveRow = recordRow;
            ((UiModelListWithPreviewDescriptor)Descriptor).ListDescriptor.GridContents.PerformNotifyListUpdated();
        }
    }

    public class ParametersPageData : ParametersPageDataCore
    {
        /// <summary>
        /// Keeps its own copy of the constructor key so that ToTitle can localize it through
        /// Lang.GetString.
        /// </summary>
        private string key;

        public ParametersPageData() : base()
        {
        }

        public ParametersPageData(ParametersModuleTree rootNode, Klevas.Core.Controls.Factory factory, ModuleEngineCore dataSource, string key, string caption) : base(rootNode, factory, dataSource, key, caption)
        {
            this.key = key;
        }

        /// <summary>
        /// Returns "&lt;localized key&gt; - &lt;Caption&gt;" when Module is a ModuleEngine that is
        /// a CoreModule, BasicModule or CustomsModule, and just Caption otherwise. For example, a
        /// Module that is not a ModuleEngine becomes null through the as cast, and the title is the
        /// caption alone.
        /// </summary>
        public override string ToTitle()
        {
            var module = Module as ModuleEngine;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (module != null)
            {
                if (module is CoreModule)
                    sb.Append(Lang.GetString(key) + " - ");
                else if (module is BasicModule)
                    sb.Append(Lang.GetString(key) + " - ");
                else if (module is CustomsModule)
                    sb.Append(Lang.GetString(key) + " - ");
            }

            sb.Append(Caption);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Root node for user-level parameters, whose access stays at Read, the same as the
    /// RootParametersTree default.
    /// </summary>
    public class UserParametersTree : RootParametersTree
    {
        public UserParametersTree(ParametersModuleTree rootNode) : base(rootNode, "USERPARAMETERS", "User")
        {
            AccessType = ParameterAccessType.Read;
        }
    }

    /// <summary>
    /// Root node for system parameters, which raises access to SystemMaster.
    /// </summary>
    public class SystemParametersTree : RootParametersTree
    {
        public SystemParametersTree(ParametersModuleTree rootNode) : base(rootNode, "SYSTEMPARAMETERS", "System")
        {
            AccessType = ParameterAccessType.SystemMaster;
        }
    }

    /// <summary>
    /// Root node for server parameters, with Server access.
    /// </summary>
    public class ServerParametersTree : RootParametersTree
    {
        public ServerParametersTree(ParametersModuleTree rootNode) : base(rootNode, "SERVERPARAMETERS", "Server")
        {
            AccessType = ParameterAccessType.Server;
        }
    }

    /// <summary>
    /// Shared root node: it stores an access type that subclasses set in their constructors,
    /// starting at Read, and fills itself with module subtrees.
    /// </summary>
    public class RootParametersTree : ParametersModuleTree
    {
        private ParameterAccessType accessType = ParameterAccessType.Read;

        public override ParameterAccessType AccessType
        {
            get { return accessType; }
            set { accessType = value; }
        }

        public RootParametersTree(ParametersModuleTree rootNode, string key, string caption) : base(rootNode, key, caption)
        {
        }

        /// <summary>
        /// Adds children in the order core, customs, warehouse, Dtar, and skips any module whose
        /// IsActive is false at the moment Populate runs.
        /// </summary>
        protected override void Populate()
        {
            var env = MuitineApplication.Environment;

            if (env.CoreModule.IsActive)
            {
                Add(new CoreModuleMainParametersTree(this));
            }

            // An active customs module contributes ten subtrees: nine for document types and one
            // for print settings.
            if (env.CustomsModule.IsActive)
            {
                Add(new CustomsModuleBdParametersTree(this));
                Add(new CustomsModuleVdParametersTree(this));
                Add(new CustomsModuleTIRParametersTree(this));
                Add(new CustomsModuleCmrParametersTree(this));
                Add(new CustomsModuleEUR1ParametersTree(this));
                Add(new CustomsModuleATRParametersTree(this));
                Add(new CustomsModuleAirWayBillParametersTree(this));
                Add(new CustomsModulePazymaParametersTree(this));
                Add(new CustomsModuleSMGSParametersTree(this));
                Add(new CustomsModulePrintParametersTree(this));
            }

            if (env.WarehouseModule.IsActive)
            {
                Add(new WarehouseModuleParametersTree(this));
            }

            // Dtar parameters need both an administrator user and an active Dtar module, and the
            // administrator check is made first.
            if (env.UserManager.IsAdministrator)
            {
                if (env.DtarModule.IsActive)
                {
                    Add(new DtarModuleParametersTree(this));
                }
            }
        }
    }
}
