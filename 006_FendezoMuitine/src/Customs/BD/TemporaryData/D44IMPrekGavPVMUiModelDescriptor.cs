/*
 * A D44 statement descriptor that adds nothing; its constructor just passes the controller on to
 * the base.
 */
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44IMPrekGavPVMUiModelDescriptor : D44StatementUiModelDescriptor
    {
        public D44IMPrekGavPVMUiModelDescriptor(AdditionalD44UiModelController controller) : base(controller)
        {
        }
    }
}
