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
        }

        public DocumentGroup Document { get; }
    }
}
