/*
 * Shows a parameters tree as a read-only, fully expanded tree list with a single caption column.
 * It does this by wrapping the tree's top nodes in a ParametersTreeNodesCollection.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// The parameters tree as a list: groups and their pages, all expanded, by caption.
    /// </summary>
    public class ParametersTreeUiModelDescriptor : UiModelTreeDescriptor<ITreeNode>
    {
        public ParametersTreeUiModelDescriptor(ParametersModuleTree tree) : base(new ParametersTreeNodesCollection(tree))
        {
        }

        protected override void InitializeComponent()
        {
            HasTemporaryItem = false;
            EditType = ListEditType.Preview;
            HasCheckBoxes = false;
            FullRowSelect = true;
            IsExpandedOnLoad = true;
            Columns.Add(new UiListColumn(LangSys.GetString("Pavadinimas"), "Caption", QueryFieldType.String, 250, true));
        }

        /// <summary>
        /// Returns no header control, and the footer method below likewise returns none.
        /// </summary>
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }
    }
}
