/*
 * Provides two list forms over WarehouseRestriction rows that differ only in the query they load
 * and the RestrictionType they hand to a shared WarehouseRestrictionItemsListUiModelDescriptor,
 * which stamps that type onto each newly created row. Both forms reselect the active row when list
 * data finishes loading. The storage-period form also supplies a localized title and calls
 * WarehouseRestriction.EnsureRestriction after the base load.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Warehouse.ForbiddenItems;
using System;
using System.Text;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class WarehouseForbidenItemsListUiModelForm : ClassificationListUiModelForm<WarehouseRestriction>
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = new WarehouseRestrictionItemsListUiModelDescriptor(DescriptorGetter, new WarehouseForbidenItemsQuery())
            {
                HasQuickFilter = false,
                RestrictionType = WarehouseRestrictionType.ForbiddenItem
            };

            // Re-applies the active row whenever the descriptor reports that its list data has
            // finished loading.
            descriptor.ListDataLoadFinished += () => SetActiveRow();

            return descriptor;
        }
        public WarehouseForbidenItemsListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {
        }
    }
    public class WarehouseStoragePeriodItemsListUiModelForm : ClassificationListUiModelForm<WarehouseRestriction>
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            // The descriptor copies RestrictionType onto rows it creates, so rows added in this
            // list become StoragePeriod restrictions.
            var descriptor = new WarehouseRestrictionItemsListUiModelDescriptor(DescriptorGetter, new WarehouseStoragePeriodItemsQuery())
            {
                HasQuickFilter = false,
                RestrictionType = WarehouseRestrictionType.StoragePeriod
            };

            descriptor.ListDataLoadFinished += () => SetActiveRow();

            return descriptor;
        }
        public WarehouseStoragePeriodItemsListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {
        }
        public override string Text
        {
            get => Lang.GetString("PrekiuSandeliavimoTerminai");
        }
        public override void OnFormLoad()
        {
            base.OnFormLoad();

            // Runs after base.OnFormLoad, so it executes only once the base form load has
            // completed.
            WarehouseRestriction.EnsureRestriction();
        }
    }
}
