/*
 * Adapts the shared head viewer/editor to release heads. It supplies the edit-permission message,
 * the edit descriptor and controller, and an HTML renderer over the main controller's data. In
 * edit mode, a change to the owner's EORI number or to the storage procedure reloads the details.
 * Height is 150 in view mode and 220 otherwise.
 */
using System;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Warehouse.StorageHead;

namespace Fendezo.Muitine.Warehouse.ReleaseHead;
public class MsReleaseHeadViewerEditorUiModelUserControl : MsHeadViewerEditorUiModelUserControlBase<MsReleaseHead>
{
    public MsReleaseHeadViewerEditorUiModelUserControl() { }
    public MsReleaseHeadViewerEditorUiModelUserControl(MsHeadUiModelController<MsReleaseHead> controller, MuitineDocumentUiModelForm parentForm = null)
        : base(controller, parentForm) { }

    protected override string CantEditExceptionText => Lang.GetString("DtarGaliRedaguotiTikAdministratorius");
    protected override Func<IUiModelController, IUiModelDescriptor> EditDescriptorGetter => editController => new MsReleaseHeadUiModelDescriptor(editController);

    protected override MuitineFormMarkdownRenderer GetMarkdownRenderer() => new MsReleaseHeadHtmlViewRenderer(mainController.DataSource);
    protected override UiModelController<MsReleaseHead> GetEditController(OrmEntityRowCore editableRow) => new MsHeadUiModelController<MsReleaseHead>(Factory, editableRow as MsReleaseHead);
    protected override void FillSummaryFields(MsReleaseHead dataSource)
    {
        base.FillSummaryFields(dataSource);
        // GoodsCount comes from mainController.DataSource, not from the row being filled, so the
        // summary shows the main record's count.
        dataSource.GoodsCount.Value = mainController.DataSource.GoodsCount.Value;
    }

    protected override void AfterPerformEditMode()
    {
        base.AfterPerformEditMode();

        // Handlers attach only when an editable row exists. The row is cast to both WarehouseTable
        // and MsHead, so it must be both or a cast throws.
        if (EditableRow != null)
        {
            ((WarehouseTable)EditableRow).OwnerOfConsignment.EoriNo.ValueChangedAfterValidation += (sender, e) => OnMustReloadDetails();
            ((MsHead)EditableRow).StorageProcedureChanged += (sender, e) => OnMustReloadDetails();
        }
    }

    protected override async Task SetRecomendedHeight()
    {
        await base.SetRecomendedHeight();
        RecomendedHeight = IsViewMode ? 150 : 220;
    }
}
