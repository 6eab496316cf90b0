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
        /// Initialize with the picker's arguments, then the form's window.
        /// </summary>
        public IUiControl TypedInitialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            Initialize(factory, eventArgs);
            return GetControl();
        }
    }
}
