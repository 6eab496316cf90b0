/*
 * Lays out the main send dialog with a contacts group and a remarks group. The contacts group
 * holds contact person, email address and phone number, with a line break after each of the first
 * two. The remarks group holds the resizable remarks edit box. Server and port are not added here;
 * they appear only in the options descriptor.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.Email
{
    public class SendBDUiModelDescriptor : UiModelDescriptor<SendBDUiModelController>
    {
        public SendBDUiModelDescriptor(SendBDUiModelController controller): base(controller)
        {

        }

        public SendBDUiModelDescriptor()
        {

        }

        #region Methods
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            #region Order
            Add(new UiModelGroupSeparator(Lang.GetString("YourContacts")), false);

            Add(controller.ContactPersonTextBox, false)
                .Add(new UiModelNextLine(), false);

            Add(controller.EmailAddressTextBox, false)
                .Add(new UiModelNextLine(), false);

            Add(controller.PhoneNoTextBox, false);

            Add(new UiModelGroupSeparator(Lang.GetString("Pastabos")), false);

            Add(new UiModelGroupCustom(controller.RemarksEditBox) { Resizable = true }, false);

            #endregion
        }
        #endregion
    }
}
