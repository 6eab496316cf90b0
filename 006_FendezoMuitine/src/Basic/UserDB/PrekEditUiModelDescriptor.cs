/*
 * A classification edit descriptor that adds nothing to its base. Its two constructors only let it
 * be built from either a PrekUiModelController or a Prek4UiModelController.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;

namespace Fendezo.Muitine.Basic.UserDB

{
    public class PrekEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public PrekEditUiModelDescriptor(PrekUiModelController controller) : base(controller) { }
        public PrekEditUiModelDescriptor(Prek4UiModelController controller) : base(controller) { }
    }
}
