/*
 * Configures the row-editable list for WarehouseRestriction items. It enables create, clone, edit
 * and delete with per-row editing. Each row opens in a modal GridRowEditUiModelForm driven by a
 * WarehouseRestrictionItemsListUiModelController in edit mode. New rows are filled here with the
 * environment's default storage procedure and the RestrictionType the owning form assigned, so one
 * descriptor serves both the forbidden-item and the storage-period lists.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse.ForbiddenItems;
using Fendezo.Muitine.Warehouse;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class WarehouseRestrictionItemsListUiModelDescriptor : ClassificationListUiModelDescriptor<WarehouseRestriction>
    {
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            // Set on every form request, so row editing opens modally.
            IsEditFormModal = true;

            // Columns come from GridContents rather than from the columns argument.
            var form = new GridRowEditUiModelForm(controller, rectangle, GridContents.Columns);
            form.Initialize(Factory);

            return form;
        }
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            var controller = new WarehouseRestrictionItemsListUiModelController(Factory, dataEngine)
            {
                IsEditMode = true
            };

            return controller;
        }
        public WarehouseRestrictionItemsListUiModelDescriptor()
        {
        }
        /// <summary>
        /// Only the constructor taking a controller assigns this; the other constructors leave it
        /// null.
        /// </summary>
        public IUiModelController Args { get; }
        public WarehouseRestrictionType RestrictionType { get; set; }
        public WarehouseRestrictionItemsListUiModelDescriptor(Func<IUiModelController, IUiModelDescriptor> descriptorGetter, QueryTemplateCore template)
            : base(descriptorGetter, template)
        {
        }
        public WarehouseRestrictionItemsListUiModelDescriptor(IUiModelController args)
        {
            Args = args;
        }
        public override void Initialize(Factory factory)
        {
            // Assigned before base.Initialize so the base setup already sees record-number keys.
            // The capability flags are set after the base call.
            PrimaryKeyByRecordNumber = true;
            base.Initialize(factory);

            HasTemporaryItem = true;
            CanCloneRecord = true;
            CanEditRecord = true;
            CanCreateNewRecord = true;
            CanDeleteRecord = true;

            EditType = ListEditType.Row;
        }
        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }
        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            // Only new-row operations build the entity here. Every other operation goes to the
            // base lookup with the supplied data.
            if (IsNewOperation(uiGridEditOperationType))
            {
                var item = new OrmEntityRow().GetRecordByIdentity<WarehouseRestriction>(MuitineApplication.Environment, null, DocumentEngineMode.Default, null, null);

                item.StorageProcedureRecord = GetDefaultStorageProcedure();
                // Copies the type set by the owning form, for example StoragePeriod from
                // WarehouseStoragePeriodItemsListUiModelForm.
                item.RestrictionType = RestrictionType;

                return item;
            }

            return base.GetOrmEntityRow(uiGridEditOperationType, data, setAdditionalValuesFunction);
        }
        /// <summary>
        /// Casts the warehouse module's _MS_ProcDefault value directly to WarehouseProcedure. It is
        /// read on each call, so every new row gets the value current at creation time.
        /// </summary>
        private WarehouseProcedure GetDefaultStorageProcedure() => (WarehouseProcedure)MuitineApplication.Environment.WarehouseModule._MS_ProcDefault.Value;
    }
}
