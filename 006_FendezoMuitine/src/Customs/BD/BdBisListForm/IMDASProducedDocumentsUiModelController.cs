using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bis;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// The produced documents of an IMDAS declaration. A document code taken from the IMDAS
    /// documents list leaves that list's destination in LastD44Destination when its box is left;
    /// the list descriptor reads (and resets) it when the cell's edit ends.
    /// </summary>
    public class IMDASProducedDocumentsUiModelController : ProducedDocumentsUiModelController
    {
        public IMDASProducedDocumentsUiModelController()
        {
        }

        public IMDASProducedDocumentsUiModelController(Factory factory, ProducedDocument dataSource) : base(factory, dataSource)
        {
        }

        /// <summary>
        /// Leaving a document code that was found in the IMDAS documents list records that list as
        /// the destination.
        /// </summary>
        protected override void OnDocumentItemLeave(IDocumentItem documentItem)
        {
            if (documentItem is D44IMDASReferenceItem item && item.LastReferenceObject is iMDASD44Item)
                LastD44Destination = IMDASD44Destination.ZinybiniuInterneDuomenuSistema_Dokumentai;
            base.OnDocumentItemLeave(documentItem);
        }

        /// <summary>
        /// The destination of the document code picked last; Invalid when none was picked since
        /// the last read.
        /// </summary>
        public static IMDASD44Destination LastD44Destination { get; set; } = IMDASD44Destination.Invalid;
    }
}
