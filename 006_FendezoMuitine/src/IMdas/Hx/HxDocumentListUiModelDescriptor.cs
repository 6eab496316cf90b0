using System;
using System.Linq;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public abstract class HxDocumentListUiModelDescriptor<T> : UiModelListDescriptor<T> where T : HxDocumentListItem, new()
    {
        protected HxDocumentListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list) : base(list)
        {
            Document = document;
            // A row is edited in the controls its controller gives for the columns (GetControlByDataSource).
            EditType = ListEditType.Zoom;
        }

        /// <summary>
        /// descriptorGetter gives the edit layout of a row's controller; null leaves the list's own.
        /// </summary>
        protected HxDocumentListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list, Func<IUiModelController, IUiModelDescriptor> descriptorGetter) : this(document, list)
        {
            DescriptorGetter = descriptorGetter;
        }

        public DocumentGroup Document { get; }

        protected Func<IUiModelController, IUiModelDescriptor> DescriptorGetter { get; }

        /// <summary>
        /// A new row is numbered after the last row of the list.
        /// </summary>
        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            base.SetNewRowValues(newRecord);
            var items = DataSource?.OfType<HxDocumentListItem>().ToList();
            if (newRecord is HxDocumentListItem item && items != null)
                item.sequenceNumber.Value = items.Count == 0 ? 1 : items.Max(entry => entry.sequenceNumber.Value) + 1;
        }

        public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
        {
            if (DescriptorGetter == null)
                return base.GetEditUiModelDescriptor(controller);
            var descriptor = DescriptorGetter(controller);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
