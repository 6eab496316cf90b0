/*
 * Base controller for parts of a BD document that keeps a reference to the main document
 * controller. Only the constructor with a parent sets it; the parameterless constructor leaves
 * MainController null.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Controls;

using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using BD = Fendezo.Muitine.Customs.BD;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdDocumentPartUiModelController<T>: MuitineDocumentUiModelController<T> where T: DocumentGroup, new()
    {
        /// <summary>
        /// Readonly, so the parent cannot be swapped after construction.
        /// </summary>
        readonly BdDocumentUiModelController mainController;

        public BdDocumentPartUiModelController() : base()
        {

        }

        public BdDocumentPartUiModelController(BdDocumentUiModelController parent, Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
            mainController = parent;
        }

        public BdDocumentUiModelController MainController => mainController;
    }
}
