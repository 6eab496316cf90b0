/*
 * Shows a storage head in a ribbon-style edit dialog. GetController makes a
 * MsHeadUiModelController for MsStorageHead in edit mode, and GetDataDescriptor lays out its
 * fields with MsStorageHeadUiModelDescriptor over that Controller. GetControl keeps the dialog at
 * least 500 by 350.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using System.Drawing;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Edit dialog of a storage head, as MsReleaseHeadEditUiModelForm is for a release head.
    /// </summary>
    public class MsStorageHeadEditUiModelForm : UiModelSimpleEditForm
    {
        public MsStorageHeadEditUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.RibbonStyle;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new MsHeadUiModelController<MsStorageHead>(factory, dataSource) { IsEditMode = true };
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // Controller has to be set before this runs, since the descriptor is built on it and
            // then needs Initialize with the Factory.
            var descriptor = new MsStorageHeadUiModelDescriptor(Controller);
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
