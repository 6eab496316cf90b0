/*
 * Lets a user enter a new password in a dialog without touching the real record until OK. A
 * scratch user, marked as loaded and in password mode, is edited through a change-password
 * descriptor. Only an OK result copies the password fields back to the source user, calls
 * ChangePassword and, if requested, saves the user.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using System.Drawing;

namespace Fendezo.Muitine.Core.Security
{
    public class UserChangePasswordForm
    {
        public static void ShowChangePasswordForm(Factory factory, muitvart sourceUser, Point formLocation,
            bool savePasswordAfterFormClose = false, bool showFormCaption = false)
        {
            // Only IsAdministrator comes from the source user, so the form starts with empty
            // password and confirmation fields.
            var userRecord = new muitvart();
            userRecord.IsPasswordRequired = true;
            userRecord.IsAdministrator = sourceUser.IsAdministrator;
            userRecord.Password = "";
            userRecord.ConfirmPassword = "";
            userRecord.IsLoaded = true;
            userRecord.IsPasswordMode = true;

            if (UiSystem.ShowDialog(() =>
            {
                var userController = new UserUiModelController(factory, userRecord);
                userController.IsEditMode = true;
                userController.IsDatabaseRowEditMode = false;

                var userForm = new ClassificationEditForm(controller => new ChangePasswordUiModelDescriptor(controller as UserUiModelController));
                if (showFormCaption) userForm.Text = Klevas.Lang.GetString("ChangePassword");
                userForm.Initialize(userController);
                var form = userForm.GetControl() as IUiForm;
                form.Location = formLocation;
                return form;
            }) == UiFormResult.OK)
            {
                sourceUser.IsPasswordRequired = userRecord.IsPasswordRequired;
                sourceUser.Password = userRecord.Password;
                sourceUser.ConfirmPassword = userRecord.ConfirmPassword;
                sourceUser.ChangePassword(userRecord.Password);
                if (savePasswordAfterFormClose) sourceUser.Save();
            }
        }
    }
}
