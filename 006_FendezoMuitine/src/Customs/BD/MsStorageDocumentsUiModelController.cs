/*
 * Ties one stored consignment document row (MsStorageDocuments) to its form controls, with all
 * behaviour inherited from the shared Muitine controller base.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Controls of a document a stored consignment came with.
    /// </summary>
    public class MsStorageDocumentsUiModelController : MuitineUiModelController<MsStorageDocuments>
    {
        public MsStorageDocumentsUiModelController()
        {
        }

        /// <summary>
        /// Passes the factory and the given row unchanged to the base controller.
        /// </summary>
        public MsStorageDocumentsUiModelController(Factory factory, IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
        }
    }
}
