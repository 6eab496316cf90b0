using System;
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
