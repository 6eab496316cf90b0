using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// The parameters tree beside the selected page. Leaving a page writes its inputs back.
    /// </summary>
    public class ParametersUiModelListWithPreviewDescriptor : UiModelListWithPreviewDescriptor
    {
        private readonly ParametersModuleTree tree;
        private IUiControl control;

        public ParametersUiModelListWithPreviewDescriptor(ParametersModuleTree tree)
        {
            this.tree = tree;
        }

        /// <summary>
        /// The page shown now; null when a group is selected.
        /// </summary>
        public ParametersPageDataCore ActivePage { get; private set; }

        public override UiModelBaseListDescriptor GetListDescriptor()
        {
            return new ParametersTreeUiModelDescriptor(tree);
        }

        public override IUiControl GetControl()
        {
            if (control != null) return control;
            control = base.GetControl();
            ListDescriptor.GridContents.SelectedRowChanged += (sender, e) => ShowPage();
            ShowPage();
            return control;
        }

        /// <summary>
        /// Writes the shown page's inputs back.
        /// </summary>
        public void SaveActivePage()
        {
            ActivePage?.Save();
        }

        /// <summary>
        /// Grows the window, while no page is shown, to the largest of its pages.
        /// </summary>
        public void GrowToPages()
        {
            var form = (PreviewContainer.Control.NativeControl as System.Windows.Forms.Control)?.FindForm();
            if (form == null || ActivePage != null) return;
            IUiContainer panel = PreviewContainer.Control;
            foreach (var page in tree.GetPages())
            {
                panel.Clear();
                var pageControl = page.GetControl();
                pageControl.UiDockStyle = UiDockStyle.DockFill;
                panel.AddControl(pageControl);
                Fendezo.Muitine.Core.View.WinFormsForm.GrowToContents(form);
            }
            panel.Clear();
        }

        private void ShowPage()
        {
            var page = ListDescriptor.GridContents.SelectedRow?.Data as ParametersPageDataCore;
            if (page == ActivePage) return;

            SaveActivePage();
            ActivePage = page;

            IUiContainer panel = PreviewContainer.Control;
            panel.SuspendLayout();
            panel.Clear();
            if (page != null)
            {
                var pageControl = page.GetControl();
                pageControl.UiDockStyle = UiDockStyle.DockFill;
                // A page taller than the screen scrolls.
                var pagePanel = pageControl as IUiContainer;
                if (pagePanel != null)
                    pagePanel.AutoScroll = true;
                panel.AddControl(pageControl);
            }
            panel.ResumeLayout();
            // The window was sized before any page was shown; it grows to the page.
            var form = (panel.NativeControl as System.Windows.Forms.Control)?.FindForm();
            if (page != null && form != null && form.Visible && form.WindowState == System.Windows.Forms.FormWindowState.Normal)
                Fendezo.Muitine.Core.View.WinFormsForm.GrowToContents(form);
        }
    }
}
