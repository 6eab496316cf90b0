/*
 * Builds the external-order menu commands and runs the operations behind them: opening the order
 * list window, sending the active BD document or a list of BD identities, and attaching a PIN.
 * Each send or PIN action creates an ExternalOrderOperationsRunner with a new
 * ExternalOrderDescriptor and a mode. In authorized trader mode the runner is run directly with
 * ThrowsException set; otherwise it is handed to a data task form. The PIN is taken from an open
 * ExternalOrderUiModelForm, from the BD document header, or from a trader register record found by
 * the first good's D40 value. In the send and attach methods, a failure is either written into the
 * caller's DataSourceEventArgs or shown as a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using ExtOrder = Fendezo.Muitine.ExternalOrder;

namespace Fendezo.Muitine.ExternalOrder
{
    public class ExternalOrderModuleFactory : Core.Application.ModelCommandsFactory
    {
        
        public ExternalOrderModuleFactory(Alranix.Muitine.Core.Application.MuitineModulesController modules) : base(modules)
        {
            
            ExternalOrderForm = null;
        }
        /// <summary>
        /// Returns the base template list unchanged.
        /// </summary>
        public override List<Klevas.Core.Query.QueryTemplateCore> GetQueryTemplatesList()
        {
            var qt = base.GetQueryTemplatesList();
            return qt;
        }


        //EventHandlers
        //-------------

        public event Action<string> ExternalOrderBdCreateRequest;

        /// <summary>
        /// Raises the event only when a handler is subscribed, so calling it with no subscribers
        /// does nothing.
        /// </summary>
        public void PerformExternalOrderBdCreateRequest(string lrn)
        {
            if (ExternalOrderBdCreateRequest != null) ExternalOrderBdCreateRequest(lrn);
        }

        public IUiForm ExternalOrderForm { get; internal set; }

        public const string ProgramosBar = "Programos";
        public const string MdfPpmBar = "MdfPpm";

        /// <summary>
        /// The send command is enabled only while the active document is a BDDocument. The PIN
        /// command is registered only outside CCaa mode and passes runPINfixForm as true, so
        /// ExtractCurrentPin does not throw and the PIN fix dialog can be offered.
        /// </summary>
        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);
            
            menu.AddCommand(ProgramosBar, "CCCloud", Klevas.Lang.GetString("CCCloud"), () => ShowExternalOrderForm());
            menu.AddSeparator(MdfPpmBar);
            menu.AddCommand(MdfPpmBar, "SiustiICCC", Klevas.Lang.GetString("SiustiICCC"), () => SendExternalOrder(), isActive: () => GetActiveMuitineDocument() is BDDocument);
            if (!isCCaaMode) menu.AddCommand(MdfPpmBar, "PriskirtiPin", Klevas.Lang.GetString("PriskirtiPin"), () => ExternalOrderAttachPin(null, true), isActive: () => IsBdDocumentActive());
        }


        /// <summary>
        /// Re-read on every access, so a change of API mode in the environment shows up in menu
        /// checks and PIN checks without rebuilding anything.
        /// </summary>
        bool isCCaaMode => Core.Application.MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.CCaa;

        //Menu commands
        public void ShowExternalOrderForm()
        {
            ShowMdiForm(() => new ExternalOrderUiModelForm());

        }





        public override void AfterDefineMenu(MenuDescriptorCore menu)
        {
            base.AfterDefineMenu(menu);
        }


        /// <summary>
        /// In CCaa mode a PIN always counts as present. Otherwise it is present only when the
        /// active BDDocument's header has a non-blank CCCloudPin; no document or no header gives ""
        /// and so false.
        /// </summary>
        private bool PinExists() => isCCaaMode || !String.IsNullOrWhiteSpace((GetActiveMuitineDocument() as BDDocument)?.Header?.CCCloudPin.Value??"");
        private bool IsBdDocumentActive() => GetActiveMuitineDocument() is BDDocument;

        /// <summary>
        /// Does nothing when PinExists is already true. Otherwise it looks up a trader register
        /// ie07_1 record whose cmrn equals the first good's D40 picker value, using "" when any
        /// link is null. It copies that record's cccloudpin into the header only when the value is
        /// non-empty; with no record, the header is left unchanged.
        /// </summary>
        private void FindPinForDocument()
        {
            if (PinExists()) return;
            var d = GetActiveMuitineDocument() as BDDocument;
            
            if (d != null) {
                var cmrn = d.Header?.FirstGood?.D40?.D40NPicker?.Value ?? "";
                TraderRegister.IE07.ie07_1 pp = new Muitine.Core.Orm.OrmEntityRow().GetRecord<TraderRegister.IE07.ie07_1>(Klevas.FendezoApplication.EnvironmentCore, new Expression().Eq("cmrn", cmrn));
                if (pp != null) if (!String.IsNullOrEmpty(pp.cccloudpin))d.Header.CCCloudPin.Value = pp.cccloudpin;
            }
        }

        /// <summary>
        /// As async void, exceptions can't reach the caller. They are caught here and reported
        /// through args when given; without args they are shown to the user.
        /// </summary>
        public async void SendExternalOrder(DataSourceEventArgs args = null)
        {
            try
            {
                var document = GetActiveMuitineDocument() as BDDocument;
                if (document != null)
                {
                    // The document is archived before any runner is built. An exception from
                    // archiving goes to the catch below, and nothing is sent.
                    await document.ToArchiveAsync();
                    var externalRunner = new ExternalOrderOperationsRunner(Core.Application.MuitineApplication.Environment);
                    externalRunner.Source = new ExternalOrderDescriptor();
                    // In authorized trader mode the response is received straight into
                    // BDDocument.BufferDirectory. Run is synchronous here, and ThrowsException
                    // makes its failures reach the catch block.
                    if (Muitine.Core.Application.MuitineApplication.Environment.IsAuthorizedTraderMode)
                    {
                        externalRunner.Mode = ExternalOrderOperationMode.SendAndReceiveResponceDirect;
                        externalRunner.ImportDirectory = BDDocument.BufferDirectory;
                        externalRunner.ThrowsException = true;
                        externalRunner.Run();
                    } else {
                        // The warning does not stop the send; the runner is still set up and
                        // started below, with or without a PIN.
                        FindPinForDocument();
                        if (!PinExists()) UiSystem.ShowWarning(Klevas.Lang.GetString("EnterPinBeforeSendingToCCCloud"), Klevas.Lang.GetString("Testi"), Klevas.Lang.GetString("MSG_DEMESIO"), Klevas.Core.Controls.UiMessageBoxIcon.Warning);

                        externalRunner.Document = document;
                        externalRunner.Mode = ExternalOrderOperationMode.SendBdDocument;
                        externalRunner.Document = GetActiveMuitineDocument() as BDDocument;

                        var taskArgs = new DataTaskEventArgs(Klevas.Lang.GetString("NaujasBendrasisDokumentas"), externalRunner, true) { LeaveOpenAfterException = true };
                        UiSystem.RunDataTaskForm(taskArgs, true);
                    }
                
                }
            }
            catch (Exception ex)
            {
                // With args, the failure is passed back to the caller by cancelling and attaching
                // the exception. Without args, the user sees the message.
                if (args != null)
                {
                    args.Cancel = true;
                    args.Exception = ex;
                }
                else UiSystem.ShowWarning(ex.Message, Klevas.Lang.GetString("Testi"), Klevas.Lang.GetString("MSG_DEMESIO"), Klevas.Core.Controls.UiMessageBoxIcon.Warning);
            }


        }
       
        /// <summary>
        /// Always uses SendBdList mode, whatever the trader mode. It has no try/catch, so errors
        /// while the task is set up reach the caller.
        /// </summary>
        public void SendBdList(IEnumerable<string> selectedIdList)
        {
            var eor = new ExternalOrderOperationsRunner(Core.Application.MuitineApplication.Environment);
            eor.Source = new ExternalOrderDescriptor();
            eor.BdIdentities = selectedIdList;
            eor.Mode = ExternalOrderOperationMode.SendBdList;
            var taskArgs = new DataTaskEventArgs(Klevas.Lang.GetString("SiustiPazymetusDokumentusICCloud"), eor, true) { LeaveOpenAfterException = true };
            Klevas.Core.Application.UiSystem.RunDataTaskForm(taskArgs, true);
        }
        /// <summary>
        /// The PIN comes first from an open ExternalOrderUiModelForm and then from the document
        /// header. With runPINfixForm false, ExtractCurrentPin throws when there is no form or the
        /// PIN is blank; that is caught below. From the menu, as (null, true), a missing form
        /// simply gives null and the header PIN is used. In CCaa mode ExtractCurrentPin returns
        /// null without throwing.
        /// </summary>
        public void ExternalOrderAttachPin(DataSourceEventArgs args = null, bool runPINfixForm = false)
        {
            try
            {
                var d= GetActiveMuitineDocument() as BDDocument;
                string pin = ExtractCurrentPin(!runPINfixForm);
                if (string.IsNullOrEmpty(pin)) pin = d?.Header?.CCCloudPin?.Value??"";
                
                
                var externalRunner = new ExternalOrderOperationsRunner(Core.Application.MuitineApplication.Environment);
                externalRunner.Source = new ExternalOrderDescriptor { Pin = pin };
                externalRunner.Mode = ExternalOrderOperationMode.AssignPin;
                if (Muitine.Core.Application.MuitineApplication.Environment.IsAuthorizedTraderMode)
                {
                    // The command descriptor is taken only when args carries a
                    // FoxCommunicatorCommandDescriptor; otherwise it is null.
                    externalRunner.CommandDescriptor = args?.DataSource as FoxCommunicatorCommandDescriptor;
                    externalRunner.ThrowsException = true;
                    externalRunner.Run();
                } else {
                    // Lets the runner ask the user to fix the PIN through a dialog; the handler
                    // below cancels the operation unless the dialog returns OK.
                    if (runPINfixForm) externalRunner.AssignPINformCaller += (sender, e)=>ShowReleaseAmountEditForm(sender, e);
                    externalRunner.Document =d;
                    var taskArgs = new DataTaskEventArgs(Klevas.Lang.GetString("NaujasBendrasisDokumentas"), externalRunner, true);
                    UiSystem.RunDataTaskForm(taskArgs, true);

                    // Reloads the active document's form once RunDataTaskForm returns.
                    GetActiveMuitineDocument()?.ReloadForm();
                }
            }

            catch (Exception ex)
            {
                if (args != null)
                {
                    args.Cancel = true;
                    args.Exception = ex;
                }
                else UiSystem.ShowWarning(ex.Message, Klevas.Lang.GetString("Testi"), Klevas.Lang.GetString("MSG_DEMESIO"), Klevas.Core.Controls.UiMessageBoxIcon.Warning);
            }


        }

        /// <summary>
        /// Shows the PIN fix dialog modally, bound to runner.Source, the descriptor that holds the
        /// PIN. Any result other than OK sets Cancel on the runner's event args.
        /// </summary>
        private void ShowReleaseAmountEditForm(ExternalOrderOperationsRunner runner, System.ComponentModel.CancelEventArgs eventArgs)
        {
            var dialogResult = UiSystem.ShowDialog(() =>
                {
                    var form = new ExternalOrderPINfixUiModelForm();
                    form.Initialize(UiSystem.Instance.Factory, runner.Source);
                    return (form.GetControl() as IUiForm);
                });
                eventArgs.Cancel = dialogResult != UiOperationResult.OK;
            
        }

        /// <summary>
        /// In CCaa mode it returns null every time, even when throwsException is true. Otherwise it
        /// takes the first open window whose model is an ExternalOrderUiModelForm. If
        /// throwsException is set, a missing form or a blank PIN raises
        /// DocumentNotFoundFendezoException; if not, the PIN is returned, or null.
        /// </summary>
        public string ExtractCurrentPin(bool throwsException = false)
        {
            if (Core.Application.MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.CCaa) return null;
            var form = UiSystem.Instance.WindowsManager.Select(item => (item as IUiForm)?.Model as ExternalOrderUiModelForm).Where(item => item != null).FirstOrDefault();
            if (throwsException)
            {
                if (form == null) throw new DocumentNotFoundFendezoException(Klevas.Lang.GetString("NeraAktyvausPin"));
                if (string.IsNullOrWhiteSpace(form?.DataSource?.Pin)) throw new DocumentNotFoundFendezoException(Klevas.Lang.GetString("MustEnterPIN"));
            }
            return form?.DataSource?.Pin;

        }
    }

}
