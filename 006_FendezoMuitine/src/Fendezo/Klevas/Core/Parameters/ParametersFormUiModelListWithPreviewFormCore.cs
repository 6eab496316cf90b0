using System.Linq;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// The parameters window: the tree of GetParametersTree beside the selected page, and an
    /// export button below when the window gives one. The page shown last is written back when the
    /// window closes.
    /// </summary>
    public abstract class ParametersFormUiModelListWithPreviewFormCore : UiModelForm
    {
        private ParametersModuleTree tree;

        protected ParametersFormUiModelListWithPreviewFormCore()
        {
            Text = Lang.GetString("Parametrai");
            UiFormStyle = UiFormStyle.Floating;
            CloseOnEscape = true;
        }

        public UiModelListWithPreviewDescriptor Descriptor { get; private set; }

        public abstract ParametersModuleTree GetParametersTree();

        /// <summary>
        /// A page shown in this window asks for the program to start again.
        /// </summary>
        public bool MustRestart => tree != null && tree.GetPages().Any(page => page.MustRestart);

        /// <summary>
        /// A page shown in this window saved something that must be read again.
        /// </summary>
        public bool MustReload => tree != null && tree.GetPages().Any(page => page.MustReload);

        /// <summary>
        /// The button placed below the tree and page; null for none.
        /// </summary>
        protected abstract IUiControl GetExportButton();

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            tree = GetParametersTree();
            Descriptor = new ParametersUiModelListWithPreviewDescriptor(tree);
            Descriptor.Initialize(Factory);
            var contents = Descriptor.GetControl();
            contents.UiDockStyle = UiDockStyle.DockFill;
            UiControls.Add(contents);

            var exportButton = GetExportButton();
            if (exportButton != null)
            {
                exportButton.UiDockStyle = UiDockStyle.Bottom;
                UiControls.Add(exportButton);
            }
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            (Descriptor as ParametersUiModelListWithPreviewDescriptor)?.GrowToPages();
        }

        public override void BeforeCloseAction()
        {
            (Descriptor as ParametersUiModelListWithPreviewDescriptor)?.SaveActivePage();
            base.BeforeCloseAction();
        }
    }
}
