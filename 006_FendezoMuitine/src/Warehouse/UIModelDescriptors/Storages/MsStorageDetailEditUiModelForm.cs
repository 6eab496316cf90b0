/*
 * Edit form for a single storage detail row: it builds an edit-mode detail controller over the row
 * and a storage-detail descriptor that works through that controller.
 */
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Warehouse.UIModelDescriptors.Storages
{
    public class MsStorageDetailEditUiModelForm : MsDetailEditUiModelFormBase
    {
        public MsStorageDetailEditUiModelForm(Rectangle rectangle = new Rectangle())
        {
          
        }

        /// <summary>
        /// A call with no arguments resolves to this constructor rather than to the
        /// optional-Rectangle one.
        /// </summary>
        public MsStorageDetailEditUiModelForm()
        {
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var uiModelController = new MsDetailUiModelController<MsStorageDetail>(factory, dataSource) { IsEditMode = true };
            // Keeps the form's controls in step with the document, since each state change the
            // controller reports triggers a control refresh.
            uiModelController.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            return uiModelController;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // The as-cast yields null when Controller is not the storage-detail controller type.
            // The descriptor is initialized with Factory before it is handed back.
            var descriptor = new MsStorageDetailUiModelDescriptor(Controller as MsDetailUiModelController<MsStorageDetail>);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
