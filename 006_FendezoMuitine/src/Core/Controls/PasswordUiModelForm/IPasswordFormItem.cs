/*
 * Contract for an object that carries a readable and writable password.
 */
namespace Fendezo.Muitine.Core.Controls.PasswordUiModelForm
{
    public interface IPasswordFormItem
    {
        string Password { get; set; }
    }
}
