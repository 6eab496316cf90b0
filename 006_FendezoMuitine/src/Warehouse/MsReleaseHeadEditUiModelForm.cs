/*
 * Shows an MsReleaseHead in a ribbon-style simple edit form whose controller is put in edit mode
 * and whose descriptor is built on that controller; the returned control is held to at least 500
 * by 350.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

using System.Drawing;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Ev.f redagavimo forma (ne pildomoji)
    /// </summary>
    public class MsReleaseHeadEditUiModelForm : UiModelSimpleEditForm
    {
        //
        //  .ctor
        //
        public MsReleaseHeadEditUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.RibbonStyle;
        }

        protected override IUiModelController GetController(Klevas.Core.Controls.Factory factory, OrmEntityRowCore dataSource)
        {
            var headerModelController = new MsHeadUiModelController<MsReleaseHead>(factory, dataSource) { IsEditMode = true };
            return headerModelController;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // The cast relies on GetController above, which always creates an
            // MsHeadUiModelController<MsReleaseHead>; the descriptor is initialised with the
            // form's Factory before use.
            var descriptor = new MsReleaseHeadUiModelDescriptor((MsHeadUiModelController<MsReleaseHead>)Controller);
            descriptor.Initialize(Factory);
            return descriptor;
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl();

            result.MinimumSize = new Size(500, 350);

            return result;
        }
    }
}
