/*
 * Edit form that pairs RegistrationNoUiModelController with its descriptor. It opens as a fixed
 * dialog with a localized title and a relabelled accept button.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.Bd.BdPildymasForms
{
    public class RegistrationNoUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// The descriptor factory casts the controller with as, so a controller of any other type
        /// reaches the descriptor as null.
        /// </summary>
        public RegistrationNoUiModelForm() : base((controller) => new RegistrationNoUiModelDescriptor(controller as RegistrationNoUiModelController))
        {
            UiFormStyle = UiFormStyle.FixedDialog;
            Text = Lang.GetString("L07RegisterNo");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The row is cast with as, so a row that is not a BDHeader gives the controller a null
            // data source.
            return new RegistrationNoUiModelController(factory, dataSource as BDHeader)
            {
                IsEditMode = true,
            };
        }

        protected override IUiContainer GetCommandsContainer()
        {
            var result = base.GetCommandsContainer();
            // The base call builds the command buttons first. The accept caption is replaced only
            // when an accept button exists.
            if (AcceptButton != null)
                AcceptButton.Text = Lang.GetString("Testi");
            return result;
        }
    }
}
