/*
 * A generic controller over document groups that passes its factory and data row on to
 * MuitineDocumentUiModelController and adds nothing else. T must have a public parameterless
 * constructor.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentGroupUiModelController<T> : MuitineDocumentUiModelController<T> where T : DocumentGroup, new()
    {
        public HxDocumentGroupUiModelController()
        {
        }

        public HxDocumentGroupUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
