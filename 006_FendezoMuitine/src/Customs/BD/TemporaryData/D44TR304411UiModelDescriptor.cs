/*
 * A D44 statement descriptor with no additions; its controller is handed unchanged to the base
 * constructor.
 */
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44TR304411UiModelDescriptor : D44StatementUiModelDescriptor
    {
        public D44TR304411UiModelDescriptor(AdditionalD44UiModelController controller) : base(controller)
        {
        }
    }
}
