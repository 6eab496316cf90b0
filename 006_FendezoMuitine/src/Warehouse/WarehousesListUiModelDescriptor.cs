/*
 * Implements the list of MsWarehouses classification records. Each record is edited through a
 * WarehousesUiModelController in edit mode and shown with a WarehousesUiModelDescriptor; record
 * cloning is turned off and the grid has no footer.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Warehouse;

public class WarehousesListUiModelDescriptor : ClassificationListUiModelDescriptor<MsWarehouses>
{
    public override void Initialize(Factory factory)
    {
        base.Initialize(factory);
        // Set after base.Initialize so the base cannot turn cloning back on.
        CanCloneRecord = false;
    }

    protected override IUiModelController GetController(IOrmDataRow dataEngine)
    {
        return new WarehousesUiModelController(Factory, dataEngine) { IsEditMode = true };
    }

    public WarehouseRestrictionType RestrictionType { get; set; }

    /// <summary>
    /// The descriptor factory casts its argument with as, so it expects a
    /// WarehousesUiModelController.
    /// </summary>
    public WarehousesListUiModelDescriptor() : base(args => new WarehousesUiModelDescriptor(args as WarehousesUiModelController), new WarehousesQuery())
    {
    }

    /// <summary>
    /// Returning null leaves the grid without a footer control.
    /// </summary>
    protected override IUiGridHeaderControl GetGridFooterControl() => null;
}
