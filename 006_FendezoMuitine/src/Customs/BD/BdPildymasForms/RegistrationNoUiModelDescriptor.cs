/*
 * Lays out the registration-number dialog from its controller: a localized caption followed by a
 * group, then the start and end boxes followed by another group.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.Bd.BdPildymasForms 
{
    public class RegistrationNoUiModelDescriptor : UiModelDescriptor<RegistrationNoUiModelController>
    {
        public RegistrationNoUiModelDescriptor(RegistrationNoUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.
                Add(controller.GetDocumentCaption(Lang.GetString("RegistrationNoChange"), 11, 200, null)).
                Add(new UiModelGroupSimple());
            // Reading these two properties here makes the controller create its lazy boxes.
            this.
                Add(controller.RegNoStartViewTextBox).
                Add(controller.RegNoEndTextBox).
                Add(new UiModelGroupSimple());
        }
    }
}
