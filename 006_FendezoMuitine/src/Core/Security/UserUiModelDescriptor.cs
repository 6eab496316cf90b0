using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using System.Text;

namespace Fendezo.Muitine.Core.Security
{
    /// <summary>
    /// The Change Password user interface descriptor
    /// </summary>
    public class ChangePasswordUiModelDescriptor : UiModelDescriptor<UserUiModelController>
    {
        public ChangePasswordUiModelDescriptor(UserUiModelController controller) : base(controller)
        {
        }

        public ChangePasswordUiModelDescriptor()
        {
        }

        /// <summary>
        /// The password box and its confirmation box are placed on separate lines, entry first.
        /// </summary>
        protected override void InitializeComponents()
        {
            Add(controller.PasswordTextBox)
                .Add(new UiModelNextLine());

            Add(controller.ConfirmPasswordTextBox);
        }
    }

    public class UserUiModelDescriptor : UiModelDescriptor<UserUiModelController>
    {
        public UserUiModelDescriptor(UserUiModelController controller) : base(controller)
        {
        }

        public UserUiModelDescriptor()
        {
        }

        /// <summary>
        /// Each Add places an element on the current line, and UiModelNextLine starts a new one.
        /// Group separators head the working-folder and password sections. The administrator checkbox
        /// and the restrictions button share one line, as do the password-required checkbox and the
        /// password button.
        /// </summary>
        protected override void InitializeComponents()
        {
            Add(controller.UserCodeTextBox)
                .Add(new UiModelNextLine());

            Add(controller.UserNameTextBox)
                .Add(new UiModelNextLine());

            Add(controller.IsAdministratorCheckBox)
                .Add(controller.RestrictionsButton)
                .Add(new UiModelNextLine());

            Add(new UiModelGroupSeparator(Lang.GetString("DarbinisKatalogas")));

            Add(controller.WorkingFolderPicker)
                .Add(new UiModelNextLine());

            Add(new UiModelGroupSeparator(Lang.GetString("Slaptazodis")));

            Add(controller.IsPasswordRequiredCheckBox)
                .Add(controller.PasswordButton)
                .Add(new UiModelNextLine());
        }
    }
}
