using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Menu;

namespace Fendezo.Muitine.Core.Security
{
    public partial class UserUiModelController
    {
        /// <summary>
        /// The restrictions form's check boxes, one a top bar of the program's menu.
        /// </summary>
        public List<IUiBindableControl> RestrictionCheckBoxes { get; private set; }

        /// <summary>
        /// Opens the restrictions form just below its button: a checked bar is closed to the user.
        /// As with the password, the choice stays on the row until the row is saved.
        /// </summary>
        private void ShowRestrictionsForm()
        {
            var bars = MenuDescriptor.Create(Factory).Items.Where(item => item.Key != MenuDescriptorCore.QuickAccessBar).ToList();
            var restricted = DataSource.GetApribojimai();
            List<IUiBindableControl> checkBoxes = null;

            if (UiSystem.ShowDialog(() =>
            {
                checkBoxes = bars.Select(bar =>
                {
                    var checkBox = Factory.UserInterface.CheckBoxes.CheckBox;
                    checkBox.Caption = bar.Caption;
                    checkBox.Value = restricted.Contains(bar.Key);
                    return checkBox;
                }).ToList();
                var restrictionsController = new UserUiModelController(Factory, new muitvart()) { RestrictionCheckBoxes = checkBoxes };
                restrictionsController.IsEditMode = true;
                restrictionsController.IsDatabaseRowEditMode = false;

                var restrictionsForm = new ClassificationEditForm(controller => new UserRestrictionsUiModelDescriptor(controller as UserUiModelController));
                restrictionsForm.Text = Lang.GetString("Apribojimai");
                restrictionsForm.Initialize(restrictionsController);
                var form = restrictionsForm.GetControl() as IUiForm;
                form.Location = new Point(RestrictionsButton.ScreenRectangle.Left, RestrictionsButton.ScreenRectangle.Bottom);
                return form;
            }) == UiFormResult.OK)
            {
                DataSource.Apribojimai = string.Join(";", bars.Where((bar, index) => (bool)checkBoxes[index].Value).Select(bar => bar.Key));
            }
        }
    }
}
