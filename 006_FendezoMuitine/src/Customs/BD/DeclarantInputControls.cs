/*
 * Builds the input controls for the declaring-party block of a BD document on top of the shared
 * company input controls, with a D14Group as the data source. It adds a declarant check box bound
 * to the group's IsDeclarant value, created on the first read of IsDeclarantCheckBox rather than
 * in the constructor. When the organisation is shown, any certificate validation error is copied
 * onto the certificate text box.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Header;
using System;
using System.Text;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Declaruojančio asmens įvedimo controlsai
    /// </summary>
    public class DeclarantInputControls : CompanyInputControls<BDDocument>
    {
        /// <summary>
        ///  Event for closing forms that shows Declarants in list
        /// </summary>
        public event EventHandler ListClosedEvent = (_, __) => { };

        Lazy<IUiBindableControl> isDeclarantCheckBox;

        /// <summary>
        /// Declaruojančio asmens įvedimo controlsai
        /// </summary>
        public DeclarantInputControls(D14Group dataSource, MuitineDocumentUiModelController<BDDocument> controller)
            : base(dataSource, controller)
        {
            // The factory keeps the controller and data source passed here, so the check box is
            // built only when IsDeclarantCheckBox is first read, and the same instance is returned
            // afterwards.
            isDeclarantCheckBox = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl checkBox = controller.GetDocumentCheckBox(dataSource.IsDeclarant, 8, 120);
                checkBox.Caption = Lang.GetString("Deklarantas");
                checkBox.BackColor = System.Drawing.Color.Transparent;
                checkBox.ForeColor = System.Drawing.Color.DarkGreen;
                return checkBox;
            });
        }


        protected override void ShowOrganizac()
        {
            // Clearing first means the status checked below reflects only the results produced
            // while the base class shows the organisation, not results left over from an earlier
            // pass.
            DataSource.DeclarantCertificate.ValidationResults.Clear();
            base.ShowOrganizac();
            // Only an Error status is pushed to the text box; any other status leaves the text box
            // untouched.
            if (DataSource.DeclarantCertificate.ValidationResults.Status == ValidationStatus.Error)
                DeclarantCertificateTextBox.SetError(new ValidationException(DataSource.DeclarantCertificate.ValidationResults.ErrorMessages));
        }

        /// <summary>
        /// Checkboxas declarantui
        /// </summary>
        public IUiBindableControl IsDeclarantCheckBox
        {
            get
            {
                return isDeclarantCheckBox.Value;
            }
        }
    }
}
