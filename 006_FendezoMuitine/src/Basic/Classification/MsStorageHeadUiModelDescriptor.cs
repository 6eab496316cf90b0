using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Edit layout of a storage head: the layout of its left header panel.
    /// </summary>
    public class MsStorageHeadUiModelDescriptor : MsStorageHeadLeftUiModelDescriptor
    {
        public MsStorageHeadUiModelDescriptor(IUiModelController controller)
            : base(controller as MsHeadUiModelController<MsStorageHead>)
        {
        }
    }
}
