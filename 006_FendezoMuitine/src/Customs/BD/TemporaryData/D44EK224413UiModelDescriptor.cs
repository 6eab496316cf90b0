/*
 * A D44 statement descriptor that adds nothing to its base; the constructor passes the controller
 * straight through.
 */
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44EK224413UiModelDescriptor : D44StatementUiModelDescriptor
    {
        public D44EK224413UiModelDescriptor(AdditionalD44UiModelController controller) : base(controller)
        {
        }
    }
}
