/*
 * Builds the controller for a BD document screen out of seven section controllers, each given the
 * same factory and document, and makes it the one point the form listens to. Each section's
 * state-change and validation-message events are re-raised through this controller. Screen
 * refreshes fan out from here to every section. The sections are created only in the two-argument
 * constructor, so the accessors and the refresh depend on that constructor having run.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd.Bnd22;
using Fendezo.Muitine.Customs.Bd.Bnd23;
using Fendezo.Muitine.Customs.Bd.Bis;
using Fendezo.Muitine.Customs.Bdk;
using Fendezo.Muitine.Resources;
using System.Security;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdDocumentUiModelController : Core.Document.MuitineDocumentUiModelController<BDDocument>
    {
        /// <summary>
        /// Sections are kept in fields and exposed through read-only properties, so the form and
        /// the descriptor share the instances built here rather than creating their own.
        /// </summary>
        private Bnd11UiModelController bnd11UiModelController;
        private Bnd12UiModelController bnd12UiModelController;
        private Bis.BdBisGoodUiModelController bdBisDocumentUiModelController;
        private Bnd14UiModelController bnd14UiModelController;
        private Bnd22.Bnd22UiModelController bnd22UiModelController;
        private Bnd23.Bnd23UiModelController bnd23UiModelController;
        private Bdk.BdkDocumentUiModelController bdkDocumentUiModelController;


        public Bnd11UiModelController Bnd11UiModelController => bnd11UiModelController;

        public Bnd12UiModelController Bnd12UiModelController => bnd12UiModelController;

        public BdBisGoodUiModelController BdBisDocumentUiModelController => bdBisDocumentUiModelController;

        public Bnd14UiModelController Bnd14UiModelController => bnd14UiModelController;

        public Bnd22UiModelController Bnd22UiModelController => bnd22UiModelController;

        public Bnd23UiModelController Bnd23UiModelController => bnd23UiModelController;

        public BdkDocumentUiModelController BdkDocumentUiModelController => bdkDocumentUiModelController;

        /// <summary>
        /// Leaves every section field null, since only the two-argument constructor fills them.
        /// </summary>
        public BdDocumentUiModelController()
        {

        }
        public BdDocumentUiModelController(Factory factory, IOrmDataRow dataSource):base(factory,dataSource)
        {
            // The data row must be a BDDocument with at least one good. The sections read it
            // through this cast, and the BDK section is bound to Goods[0] rather than to the
            // document.
            var ddoc = dataSource as BDDocument;
            bnd11UiModelController = new Bnd11UiModelController(this, factory, ddoc);
            // The child's event args are dropped and only the sender is passed on, so listeners of
            // this controller learn which section changed but get no details. Validation messages
            // keep both sender and args.
            bnd11UiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bnd11UiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

            bnd12UiModelController = new Bnd12UiModelController(this, factory, ddoc);
            bnd12UiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bnd12UiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

            bnd14UiModelController = new Bnd14UiModelController(this, factory, ddoc);
            bnd14UiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bnd14UiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

            bnd22UiModelController = new Bnd22UiModelController(this, factory, ddoc);
            bnd22UiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bnd22UiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

            bnd23UiModelController = new Bnd23UiModelController(this, factory, ddoc);
            bnd23UiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bnd23UiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

            // Unlike the Bnd sections, the BIS goods section gets no parent reference: it gets
            // only the factory, the document and two fixed arguments.
            bdBisDocumentUiModelController = new BdBisGoodUiModelController(factory,ddoc ,1,false);
            bdBisDocumentUiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bdBisDocumentUiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

            bdkDocumentUiModelController = new Bdk.BdkDocumentUiModelController(factory,ddoc.Goods[0]);
            bdkDocumentUiModelController.DocumentStateChanged += (sender, e) => OnDocumentStateChanged(sender);
            bdkDocumentUiModelController.ShowValidationErrorMessage += (sender, e) => OnShowValidationErrorMessage(sender, e);

        }

        public override void UpdateScreenElements()
        {
            // The base refresh runs first, then each of the seven sections in turn.
            base.UpdateScreenElements();
            Bnd11UiModelController.UpdateScreenElements();
            Bnd12UiModelController.UpdateScreenElements();
            Bnd14UiModelController.UpdateScreenElements();
            Bnd22UiModelController.UpdateScreenElements();
            Bnd23UiModelController.UpdateScreenElements();
            BdBisDocumentUiModelController.UpdateScreenElements();
            BdkDocumentUiModelController.UpdateScreenElements();

        }
    }
}
