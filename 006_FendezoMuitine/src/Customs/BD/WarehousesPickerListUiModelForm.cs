using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Pop-up list to choose a warehouse from; the chosen row is returned in the event arguments.
    /// </summary>
    public class WarehousesPickerListUiModelForm : ClassificationPickerListUiModelForm<MsWarehouses>
    {
        public WarehousesPickerListUiModelForm()
            : base(args => new WarehousesUiModelDescriptor(args as WarehousesUiModelController))
        {
            ListDescriptorGetter = () => new WarehousesListUiModelDescriptor();
        }

        /// <summary>
        /// Initialize with the picker's arguments; a request that comes from no picker field (the
        /// change of the current warehouse) is picked as from a field that makes no new records.
        /// </summary>
        public new void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            if (eventArgs.PickerModel == null)
                eventArgs.PickerModel = new ClassificationUiModelPickerDescriptor(null, null);
            base.Initialize(factory, eventArgs);
        }

        /// <summary>
        /// Initialize with the picker's arguments, then the form's window.
        /// </summary>
        public IUiControl TypedInitialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            Initialize(factory, eventArgs);
            return GetControl();
        }
    }
}
