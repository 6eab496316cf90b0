/*
 * Shows all users in a floating window. The user list is fetched once in the constructor with an
 * empty expression. InitializeComponent then fills the form with the list-and-preview control and
 * docks a bottom panel with a Cancel link that closes the form. GetControl turns automatic sizing
 * off and fixes the window at 800×400.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Security
{
    public class UsersUiModelListWithPreviewForm : UiModelForm
    {
        private OrmEntity<muitvart> usersList;

        public UsersUiModelListWithPreviewForm()
        {
            Text = Klevas.Lang.GetString("Vartotojai");
            UiFormStyle = UiFormStyle.Floating;
            usersList = new muitvart().GetList<muitvart>(MuitineApplication.Environment, new Klevas.Core.Orm.Expression());
            CloseOnEscape = true;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            var modelListControl = new UsersUiModelListWithPreviewDescriptor(usersList);
            modelListControl.Initialize(Factory);
            modelListControl.UiDockStyle = UiDockStyle.Fill;
            var contentsControl = modelListControl.GetControl();

            var buttonsContainer = Factory.UserInterface.Containers.Panel;
            buttonsContainer.AutoSize = false;

            var closeLink = Factory.UserInterface.Buttons.Link;
            closeLink.Text = Klevas.LangSys.GetString("Cancel");
            closeLink.Click += (object sender, EventArgs args) => Close();
            closeLink.UiDockStyle = UiDockStyle.Right;

            buttonsContainer.Size = new Size(100, closeLink.Height);
            buttonsContainer.AddControl(closeLink);
            buttonsContainer.UiDockStyle = UiDockStyle.Bottom;

            UiControls.Add(contentsControl);
            UiControls.Add(buttonsContainer);
        }

        public override IUiControl GetControl()
        {
            var form = (IUiForm)base.GetControl();
            form.MustCreateDockedControls = false;
            form.AutoAdjustDimensions = false;
            form.AutoSize = false;
            form.Size = new Size(800, 400);
            return form;
        }
    }
}
