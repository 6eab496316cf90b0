/*
 * Builds the input controls for the block of the party responsible for delivery (D09) in a BD
 * document, plus two buttons that fill D09 from other header blocks. One button copies from D14.
 * The other copies from D02 or D08, depending on the document type in D001. UpdateButtonsState
 * enables each button only when its source block holds data and shows both only while D09 is
 * editable. Each copy writes the R, K, P and A values into D09 and then tells the controller that
 * the document state changed. Every access casts DataSource to BdDocumentGroup, so any other data
 * source fails with an InvalidCastException.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Header;
using System;
using System.Linq;
using System.Text;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Už siuntos pristatymą atsakingo asmens įvedimo controlsai
    /// </summary>
    public class ResponsiblePersonInputControls : CompanyInputControls<BDDocument>
    {
        Lazy<IUiControl> copyD28Button;
        public IUiControl CopyD28Button
        {
            get
            {
                return copyD28Button.Value;
            }
        }

        Lazy<IUiControl> copyD14Button;
        public IUiControl CopyD14Button
        {
            get
            {
                return copyD14Button.Value;
            }
        }

        public ResponsiblePersonInputControls(D09 dataSource, MuitineDocumentUiModelController<BDDocument> controller)
            : base(dataSource, controller)
        {
            // Both buttons are built on first access with localized captions, and each click runs
            // the matching copy method on this instance.
            copyD28Button = new Lazy<IUiControl>(() => controller.GetDocumentButton(Lang.GetString("From28"), () => this.CallD28Copy()));
            this.copyD14Button = new Lazy<IUiControl>(() => controller.GetDocumentButton(Lang.GetString("FromL14"), () => this.CallD14Copy()));
        }


        public void UpdateButtonsState()
        {
            // The D28 button is editable unless D02 and D08 are both empty. For example, with D02
            // empty and D08 filled, !(true && false) gives true.
            CopyD28Button.IsEditMode = !(((BdDocumentGroup)DataSource).Bd.Header.D02.IsEmpty && ((BdDocumentGroup)DataSource).Bd.Header.D08.IsEmpty);
            CopyD14Button.IsEditMode = !((BdDocumentGroup)DataSource).Bd.Header.D14.IsEmpty;
            // Both buttons follow D09.IsEditable, so they are hidden while the D09 block is
            // read-only.
            CopyD14Button.Visible = ((BdDocumentGroup)DataSource).Bd.Header.D09.IsEditable;
            CopyD28Button.Visible = ((BdDocumentGroup)DataSource).Bd.Header.D09.IsEditable;
        }

        /// <summary>
        /// Marks D09R to skip validation, then copies D14R, D14K, D14P1 and D14A1 into D09R, D09K,
        /// D09P and D09A.
        /// </summary>
        private void CallD14Copy()
        {
            ((BdDocumentGroup)DataSource).Bd.Header.D09.D09R.SkipValidation = true;
            ((BdDocumentGroup)DataSource).Bd.Header.D09.D09R.Value = ((BdDocumentGroup)DataSource).Bd.Header.D14.D14R.Value;
            ((BdDocumentGroup)DataSource).Bd.Header.D09.D09K.Value = ((BdDocumentGroup)DataSource).Bd.Header.D14.D14K.Value;
            ((BdDocumentGroup)DataSource).Bd.Header.D09.D09P.Value = ((BdDocumentGroup)DataSource).Bd.Header.D14.D14P1.Value;
            ((BdDocumentGroup)DataSource).Bd.Header.D09.D09A.Value = ((BdDocumentGroup)DataSource).Bd.Header.D14.D14A1.Value;
            // Raising the state change lets the controller react to the D09 values written above.
            this.Controller.OnDocumentStateChanged(this.Controller);
        }
        private void CallD28Copy()
        {
            ((BdDocumentGroup)DataSource).Bd.Header.D09.D09R.SkipValidation = true;

            // For types EK and ST, D02 is the source, but only when D02A1 is editable and either
            // D02R or D02P1 has non-blank text.
            if (new string[] { "EK", "ST" }.Contains(((BdDocumentGroup)DataSource).Bd.Header.D001.Value)
                && ((BdDocumentGroup)DataSource).Bd.Header.D02.D02A1.IsEditable
                && (!string.IsNullOrWhiteSpace(((BdDocumentGroup)DataSource).Bd.Header.D02.D02R) || !string.IsNullOrWhiteSpace(((BdDocumentGroup)DataSource).Bd.Header.D02.D02P1))
                )
            {
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09R.Value = ((BdDocumentGroup)DataSource).Bd.Header.D02.D02R.Value;
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09K.Value = ((BdDocumentGroup)DataSource).Bd.Header.D02.D02K.Value;
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09P.Value = ((BdDocumentGroup)DataSource).Bd.Header.D02.D02P1.Value;
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09A.Value = ((BdDocumentGroup)DataSource).Bd.Header.D02.D02A1.Value;
            }
            // For type IM, D08 is the source under the same conditions. With any other D001 value
            // neither branch runs, yet D09R still has SkipValidation set and the state change is
            // still raised.
            if (((BdDocumentGroup)DataSource).Bd.Header.D001.Value == "IM"
                && ((BdDocumentGroup)DataSource).Bd.Header.D08.D08A1.IsEditable
                && (!string.IsNullOrWhiteSpace(((BdDocumentGroup)DataSource).Bd.Header.D08.D08R) || !string.IsNullOrWhiteSpace(((BdDocumentGroup)DataSource).Bd.Header.D08.D08P1))
                )
            {
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09R.Value = ((BdDocumentGroup)DataSource).Bd.Header.D08.D08R.Value;
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09K.Value = ((BdDocumentGroup)DataSource).Bd.Header.D08.D08K.Value;
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09P.Value = ((BdDocumentGroup)DataSource).Bd.Header.D08.D08P1.Value;
                ((BdDocumentGroup)DataSource).Bd.Header.D09.D09A.Value = ((BdDocumentGroup)DataSource).Bd.Header.D08.D08A1.Value;
            }
            this.Controller.OnDocumentStateChanged(this.Controller);
        }
    }
}
