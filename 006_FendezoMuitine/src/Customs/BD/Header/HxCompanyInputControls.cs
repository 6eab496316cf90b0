/*
 * Extends the shared company controls of an HxDocument form with three text boxes, for the contact
 * name, the phone number and the e-mail address. Each box is made through the controller from the
 * matching CompanyData item. It is made only when its property is first read, and that same
 * instance is returned on every later read.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The company controls of an IMDAS H document, with the contact person's boxes.
    /// </summary>
    public class HxCompanyInputControls : CompanyInputControls<HxDocument>
    {
        private readonly Lazy<IUiBindableControl> contactNameTextBox;
        private readonly Lazy<IUiBindableControl> contactPhoneTextBox;
        private readonly Lazy<IUiBindableControl> contactEmailAddressTextBox;

        public HxCompanyInputControls(CompanyData dataSource, MuitineUiModelController<HxDocument> controller) : base(dataSource, controller)
        {
            // The lambdas capture the constructor's arguments. The boxes are therefore built
            // against this data source and controller, however much later they are first read.
            contactNameTextBox = new Lazy<IUiBindableControl>(() => controller.GetDocumentTextBox(dataSource.Contact));
            contactPhoneTextBox = new Lazy<IUiBindableControl>(() => controller.GetDocumentTextBox(dataSource.PhoneNumber));
            contactEmailAddressTextBox = new Lazy<IUiBindableControl>(() => controller.GetDocumentTextBox(dataSource.EMailAddress));
        }

        public IUiBindableControl ContactNameTextBox => contactNameTextBox.Value;

        public IUiBindableControl ContactPhoneTextBox => contactPhoneTextBox.Value;

        public IUiBindableControl ContactEmailAddressTextBox => contactEmailAddressTextBox.Value;
    }
}
