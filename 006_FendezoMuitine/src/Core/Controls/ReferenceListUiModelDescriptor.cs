/*
 * Base list descriptor for reference lists. It keeps a temporary new-record row that is selected,
 * edits rows in a modal zoom form, shows no grid footer, and limits the header toolbar to New,
 * Edit and the caption.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Controls
{
    public abstract class ReferenceListUiModelDescriptor<T> : UiModelListDescriptor<T>
         where T : OrmEntityRow, new()
    {
        public ReferenceListUiModelDescriptor(IOrmActionCollection list) : base(list)
        {
        }

        protected override void InitializeComponent()
        {
            HasTemporaryItem = true;
            MustSelectNewRecordRow = true;
            EditType = ListEditType.Zoom;
            IsEditFormModal = true;

        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var result = base.GetGridHeaderControl();
            result.ToolbarControls = QueryToolbarControls.New | QueryToolbarControls.Edit | QueryToolbarControls.Caption; ;
            return result;
        }
    }
}
