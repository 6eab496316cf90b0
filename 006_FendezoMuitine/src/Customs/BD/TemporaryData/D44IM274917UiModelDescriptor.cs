/*
 * A D44 statement descriptor with no members of its own; the controller passes straight to the
 * base.
 */
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class D44IM274917UiModelDescriptor : D44StatementUiModelDescriptor
    {
        public D44IM274917UiModelDescriptor(AdditionalD44UiModelController controller) : base(controller)
        {
        }
    }
}
