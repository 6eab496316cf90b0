/*
 * Hosts a BD document in a form: it picks the title and layout from the document kind, builds the
 * controller and wires its events to the controls dispatcher. It also offers actions for printing,
 * changing the MRN and moving focus to the first good. The controller comes from GetController and
 * the layout from GetDescriptor. Most other members reach the document by casting Controller back
 * to BdDocumentUiModelController. Closing disposes the document's data source after the base
 * close.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd.Print;
using Fendezo.Muitine.Customs.Bdk;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Resources;
using System;
using System.ComponentModel;
using System.Text;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdDocumentUiModelForm : MuitineDocumentUiModelForm
    {
        public BdDocumentUiModelForm(BdPackageManagerUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
        }

        public override string Title
        {
            get
            {
                // With no dispatcher item the lifted comparisons are false, so the title falls
                // back to BD.
                if (DispacherItem?.ManagerItem.Type == BD.MuitineDocumentType.VerdesClreFtuK4)
                {
                    return "CLE";
                }
                else if (DispacherItem?.ManagerItem.Type == BD.MuitineDocumentType.Bdk
                    ||
                    DispacherItem?.ManagerItem.Type == BD.MuitineDocumentType.New)
                {
                    return "BDK";
                }
                else
                {
                    return "BD";
                }
            }
        }

        public override void Close()
        {
            // The base close runs before the data source is disposed.
            base.Close();
            (Controller as BdDocumentUiModelController).DataSource.Dispose();
        }
        public override void Print()
        {
            UiSystem.ShowDialog(() =>
            {
                // XML values are cleared before the print form reads the document, and the form is
                // created inside the callback that ShowDialog runs.
                document.ClearXmlValues();
                BdPrintUiModellForm form = new BdPrintUiModellForm(document);
                form.Initialize(this.Factory);
                return form.GetControl() as IUiForm;
            });
            
        }

        /// <summary>
        /// Null when there is no controller or when its row is not a BDDocument.
        /// </summary>
        BDDocument document => Controller?.OrmDataRow as BDDocument;
        protected override async void AfterReloadControls()
        {
            // For a newly created document, the additional documents found for its edit arguments
            // are opened as BisK. They are awaited before the base reload runs.
            if (document?.IsNewDocumentCreated ?? false)
            {
                var existingDocuments = document?.GetAdditionalDocuments(document.GetMuitineDocumentEditArgs());
                await OpenAdditionalDocuments(existingDocuments, BD.MuitineDocumentType.BisK);
            }
            base.AfterReloadControls();
            var controller = Controller as BdDocumentUiModelController;
            // After the reload, state changes refresh the dispatcher with false, while the single
            // update here passes true; then every section redraws.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            ControlsDispatcher.Update(true);
            controller.UpdateScreenElements();

        }
        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            BdDocumentUiModelController controller = new BdDocumentUiModelController(factory, document);
            // A state change both refreshes the controls dispatcher and marks the dispatcher item
            // as needing an update.
            controller.DocumentStateChanged += (sender, e) =>
            {
                ControlsDispatcher.Update(false);
                DispacherItem.SetMustUpdate();
            };
            controller.ShowValidationErrorMessage += ShowValidationErrorMessage;


            return controller;
        }


        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
        {
            // The layout is chosen from the edit arguments' kind, while Title reads the manager
            // item's type. Both layouts take the same BD controller.
            if (DispacherItem.EditArgs.DocumentKind == BD.MuitineDocumentType.Bdk) return new BdkDocumentUiModelDescriptor(controller as BdDocumentUiModelController);
            return new BdDocumentUiModelDescriptor(controller as BdDocumentUiModelController);

        }

        protected override void SetFormCaption()
        {
            base.SetFormCaption();

        }

        internal void OnPageCountChange()
        {
            if (Controller != null) Controller.UpdateScreenElements();
        }

        internal void NavigateToGoodAndFocus()
        {
            var controller = Controller as BdDocumentUiModelController;
            var good = controller.DataSource.Header.FirstGood;
            // The one-time focus item wins; otherwise the good's D33 item is used. With no first
            // good, both are null.
            var stacas = good?.OneTimeFocusDocumentItem ?? good?.D33?.D33 as Framework.Core.Documents.IDocumentItem;
            var goodControl = GetControlByDocumentItem(stacas as IDocument);
            // A header may have no first good yet, so the reset below runs only when there is
            // one.
            if (goodControl != null) goodControl?.Focus();
            // Clearing it makes the one-time focus item apply to a single navigation only.
            if (good != null) good.OneTimeFocusDocumentItem = null;
            controller.DataSource.IsValidationMode = true;
            // The menu refresh is queued through UiSystem rather than run inline.
            UiSystem.StartNew(() => { UiSystem.MainForm?.RefreshMenu(); });
        }
        public void MrnChange()
        {

            var controller = Controller as BdDocumentUiModelController;
            if (controller == null) return;
            // A document with an EMV record keeps its MRN: the user is warned and nothing is
            // changed.
            if (controller.DataSource.EmvRecord != null )
            {
                UiWarnBox.Show(Klevas.Lang.GetString("MrnExistsInEmVartaiCouldNotChange"), "\\?\\!&Ok", Klevas.Lang.GetString("Attention"), UiMessageBoxIcon.Information);
                return;
            }
            // Otherwise the date box is shown and the MRN number field is unlocked, so both can be
            // edited.
            controller.Bnd12UiModelController.L0ADDateBox.Visible = true;
            controller.Bnd12UiModelController.L0ADDateBox.UpdateBinding();
            controller.DataSource.Header.L0.L0AN.AlwaysReadOnly = false;
            var input = GetControlByDocumentItem(controller.DataSource.Header.L0.L0AN);
            var control = GetControlByDocumentItem(controller.DataSource.Header.L0.L0AD);
            if (control != null)
            {
                // An unset date, for example DateTime.MinValue, is replaced by the current time.
                if (controller.DataSource.Header.L0.L0AD.Value == DateTime.MinValue || controller.DataSource.Header.L0.L0AD.Value.IsEmpty())    controller.DataSource.Header.L0.L0AD.Value = DateTime.Now;
                // The box was bound before the date was given: it shows the date now.
                control.UpdateBinding();

                controller.DataSource.Header.L0.L0AD.IsVisible = true;
                control.BringToFront();
                control.Visible = true;
            }
            if (input != null)
            {
                // The number box becomes editable, gray and focused, and it joins the tab order.
                input.ReadOnly = false;
                input.BackColor = System.Drawing.Color.LightGray;
                input.Focus();
                input.TabStop = true;
            }
        }

        public override void AttachFormEvents(MuitineDocumentHead sender)
        {
            // Validation results reach OnLogicValidateFinished through UiSystem.StartNew rather
            // than on the raising call. This handler is attached before the base ones.
            sender.LogicValidateFinished += (item) => UiSystem.StartNew(() => OnLogicValidateFinished(item));
            base.AttachFormEvents(sender);
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            // Posting defers the switch to validation mode until the UI context handles the
            // message, after OnFormShown returns. The null checks cover a form with no controller
            // or data source.
            UiSystem.Context.Post(o =>
            {
                var controller = Controller as BdDocumentUiModelController;
                if (controller != null && controller.DataSource != null) controller.DataSource.IsValidationMode = true;
            }, null);
        }

        internal void ResetGoodsDataSource()
        {
            var controller = Controller as BdDocumentUiModelController;
            var good = controller.DataSource.Header.FirstGood;
            // Rebinds the BIS goods section to the header's current first good, which may be null.
            controller.BdBisDocumentUiModelController.ChangeDataSource(good);
        }
    }
}
