/*
 * Popup form that lets the user pick one company from a BDDocument header list and copies that
 * company into the header. The isL2 flag chooses the caption, the list and the target together:
 * true shows D02.List and fills D02, false shows D08.List and fills D08. GetControl builds the
 * form, creates the descriptor, hooks the list's Pick event and adds the list. A pick then fills
 * the header and accepts the form.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class SenderReceiverListUiModelForm : UiModelForm
    {

        BDDocument dataSource;
        SenderReceiverListUiModelListDescriptor descriptor;
        private DataSourceEventArgs eventArgs = null;
        private bool isL2 = false;

        public SenderReceiverListUiModelForm(DataSourceEventArgs eventArgs = null, bool isL2 = false)
        {
            UiFormStyle = UiFormStyle.Popup;
            InitialSize = new Size(500, 200);
            this.eventArgs = eventArgs;
            this.isL2 = isL2;
            // A DataSourceEventArgs must be passed despite the null default, because its
            // DataSource is read here; a source that is not a BDDocument leaves dataSource null.
            dataSource = eventArgs.DataSource as BDDocument;
        }
        protected override string GetCaption()
        {
            string caption = ""; ;

            // Both branches join the same GetString text and a GetResourceString text with ". ";
            // only the second key depends on isL2.
            if (isL2) caption = Klevas.Lang.GetString("PerkelimasIsBdICmr") + ". " + Klevas.Lang.GetResourceString("L1PasirinkiteSiunteja");
            else caption = Klevas.Lang.GetString("PerkelimasIsBdICmr") + ". " + Klevas.Lang.GetResourceString("L2PasirinkiteGaveja");
            return caption;
        }
        public override IUiControl GetControl()
        {
            IUiForm form = base.GetControl() as IUiForm;
            form.BackColor = Color.White;
            form.Caption = GetCaption();
            // GetDescriptor must run first, because it creates the descriptor field that the next
            // lines initialize and read the control from.
            GetDescriptor();
            descriptor.Initialize(Factory);
            var list = descriptor.GetControl();
            list.UiDockStyle = UiDockStyle.Left;
            // The handler is attached to descriptor.Control, which is available once GetControl
            // has run on the line above.
            descriptor.Control.Pick += OnRecordPick;

            form.AddControl(list);
            CloseOnEscape = true;

            // The form is given 550×200 after the list is added, wider than the 500×200
            // InitialSize set in the constructor; its location is not saved and it cannot be
            // resized.
            form.Size = new Size(550, 200);
            form.IsSaveLocationMode = false;
            form.Resizable = false;

            return form;
        }

        private void GetDescriptor()
        {
            D02 D02 = dataSource.Header.D02;
            D08 D08 = dataSource.Header.D08;
            if (isL2) descriptor = new SenderReceiverListUiModelListDescriptor(D02.List);
            else descriptor = new SenderReceiverListUiModelListDescriptor(D08.List);
        }
        /// <summary>
        /// Raised from the list's Pick event. The picked row is cast to BDHeaderListItem, and its
        /// Company is passed to the chosen header field's Fill with false.
        /// </summary>
        public void OnRecordPick(object sender, PickEventArgs args)
        {
            if (isL2) dataSource.Header.D02.Fill((args.SelectedRow as BDHeaderListItem).Company, false);
            else dataSource.Header.D08.Fill((args.SelectedRow as BDHeaderListItem).Company, false);

            // Accepting only after Fill means the header is already updated when OnAcceptClick
            // runs, so one pick both fills and closes.
            OnAcceptClick(this, new EventArgs());
        }
    }
}
