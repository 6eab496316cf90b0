/*
 * Storage-head version of the warehouse head viewer and editor. It supplies the storage head's
 * edit descriptor, HTML view renderer and edit controller, and the text shown when editing is
 * refused.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Customs;
using System;

namespace Fendezo.Muitine.Warehouse.StorageHead
{
    public class MsStorageHeadViewerEditorUiModelUserControl : MsHeadViewerEditorUiModelUserControlBase<MsStorageHead>
    {
        public MsStorageHeadViewerEditorUiModelUserControl() : base()
        {

        }

        public MsStorageHeadViewerEditorUiModelUserControl(MsHeadUiModelController<MsStorageHead> controller, MuitineDocumentUiModelForm parentForm = null) : base(controller, parentForm)
        {

        }

        protected override string CantEditExceptionText => Klevas.Lang.GetString("DtarGaliRedaguotiTikAdministratorius");

        protected override Func<IUiModelController, IUiModelDescriptor> EditDescriptorGetter
        {
            get
            {
                // Each read returns a factory that builds a new storage-head descriptor around
                // whichever edit controller it is given.
                return (IUiModelController editController) => new MsStorageHeadUiModelDescriptor(editController);
            }
        }

        /// <summary>
        /// The renderer draws from the main controller's current data source, so it reflects the
        /// edits copied in by AfterEdit.
        /// </summary>
        protected override MuitineFormMarkdownRenderer GetMarkdownRenderer() => new MsStorageHeadHtmlViewRenderer(mainController.DataSource, null);

        /// <summary>
        /// The as cast passes null to the controller when the row is not an MsStorageHead.
        /// </summary>
        protected override UiModelController<MsStorageHead> GetEditController(OrmEntityRowCore editableRow)
            => new MsHeadUiModelController<MsStorageHead>(Factory, editableRow as MsStorageHead);
    }
}
