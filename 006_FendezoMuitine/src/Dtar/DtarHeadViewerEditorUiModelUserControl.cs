/*
 * Shows a DtarHead as a rendered view and, on request, switches to an edit form built from a new
 * DtarHeadUiModelController and DtarHeadUiModelDescriptor. Registered documents are editable only
 * by administrators. After an edit, the changes are copied back into the displayed record and its
 * references are reloaded, and a preview form also refreshes dependent documents.
 */
using System;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;

namespace Fendezo.Muitine.Dtar
{    
    public class DtarHeadViewerEditorUiModelUserControl : DocumentViewerEditorUiModelUserControl<DtarHead>
    {
        #region Constructors
        public DtarHeadViewerEditorUiModelUserControl() { }

        public DtarHeadViewerEditorUiModelUserControl(DtarHeadUiModelController controller, MuitineDocumentUiModelForm parentForm = null) : base(controller, parentForm)
        { }
        #endregion

        /// <summary>
        /// If the controller or data source is missing, ?? true counts the record as registered, so
        /// only administrators may edit it.
        /// </summary>
        protected override bool CanEdit
            => !(mainController?.DataSource?.IsRegistered ?? true) || MuitineApplication.Environment.UserManager.IsAdministrator;

        protected override string CantEditExceptionText => Lang.GetString("DtarGaliRedaguotiTikAdministratorius");

        protected override Func<IUiModelController, IUiModelDescriptor> EditDescriptorGetter => 
            editController => new DtarHeadUiModelDescriptor(editController);

        protected override MuitineFormMarkdownRenderer GetMarkdownRenderer() => new DtarHeadHtmlViewRenderer(mainController.DataSource, null);

        /// <summary>
        /// The as cast passes null to the controller when the row is not a DtarHead.
        /// </summary>
        protected override UiModelController<DtarHead> GetEditController(OrmEntityRowCore editableRow) => new DtarHeadUiModelController(Factory, editableRow as DtarHead);

        protected override async Task AfterEdit(DtarHead dataSourceAfterEdit)
        {
            // FillFrom runs before ReloadReferences so the reload sees the edited values.
            mainController.DataSource.FillFrom(dataSourceAfterEdit, true);

            mainController.DataSource.ReloadReferences();

            // Dependent documents are refreshed only for registered records whose parent is a
            // preview form.
            if (mainController.DataSource.IsRegistered && parentForm is DtarHeadPreviewUiModelForm previewForm)
              await previewForm.UpdateDependentDocuments();
        } 

        /// <summary>
        /// The method finishes synchronously and returns 200 in view mode and 295 in edit mode.
        /// </summary>
        protected override async Task SetRecomendedHeight()
        {
            await Task.CompletedTask;
            RecomendedHeight = IsViewMode ? 200 : 295;
        }
    }
}
