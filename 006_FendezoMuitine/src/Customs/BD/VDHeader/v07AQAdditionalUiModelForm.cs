using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Vd;

namespace Fendezo.Muitine.Customs.BD.VDHeader
{
    /// <summary>
    /// The details of box 7a of the value declaration: how the buyer and the seller are related
    /// (a) to (h), each a check box with its caption, over the header controller's controls.
    /// </summary>
    public class v07AQAdditionalUiModelForm : UiModelSimpleEditForm
    {
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new v07AQAdditionalUiModelDescriptor(Controller as VdHeaderUiModelController);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
