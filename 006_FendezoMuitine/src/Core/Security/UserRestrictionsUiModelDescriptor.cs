using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Security
{
    /// <summary>
    /// The user restrictions form: a check box for each top bar of the menu, one a line.
    /// </summary>
    public class UserRestrictionsUiModelDescriptor : UiModelDescriptor<UserUiModelController>
    {
        public UserRestrictionsUiModelDescriptor(UserUiModelController controller) : base(controller)
        {
        }

        public UserRestrictionsUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            foreach (var checkBox in controller.RestrictionCheckBoxes)
                Add(checkBox)
                    .Add(new UiModelNextLine());
        }
    }
}
