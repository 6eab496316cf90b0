/*
 * Adds EMV commands to the application menu, installs dialog callbacks for certificate selection,
 * and sends the active customs document to the EMV communicator. The constructor sets the static
 * MDASCertificate display actions, and both run on the UI thread. DefineMenuCommands adds the
 * commands to the QuickAccess and MdfPpm bars. AfterDefineMenu then moves the MdfPpm items around
 * the customs module's save-to-file entry, so both items must already be defined. SendEmvMessage
 * asks for confirmation, checks TIR data on BD documents, archives the document and then passes it
 * to the communicator.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Alranix.Muitine.Core.Application;
using System;
using System.Collections.Generic;
using Fendezo.MDAS;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using System.Security.Cryptography.X509Certificates;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Muitine.Core.Application;
using System.Net.Http;
using System.Text;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Mdas;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Emv.Messages;
using System.Reflection.Emit;
using System.Drawing.Text;

namespace Fendezo.Muitine.Emv
{
    public class EmvModuleFactory : ModelCommandsFactory
    {
        public const string ProgramosBar = "Programos";

        public EmvModuleFactory(MuitineModulesController modules)
            : base(modules)
        {
            this.EmvListForm = null;
            // Each action is set only when none is installed yet, so an existing handler is kept.
            // UiSystem.Context.Send runs the dialog synchronously on the UI context, so a caller
            // on another thread blocks until the dialog returns.
            if (MDASCertificate.ShowCertificateStoreAction == null)
                MDASCertificate.ShowCertificateStoreAction = (args, showcollection, m_certificate, caption) =>
                    UiSystem.Context.Send(
                        _ => this.ShowCertificateStore(args, showcollection, m_certificate, caption), null);
            if (MDASCertificate.ShowCertificateAction == null)
                MDASCertificate.ShowCertificateAction = (parentHandle, certificate) =>
                    UiSystem.Context.Send(_ => this.ShowCertificate(parentHandle, certificate), null);

        }

        private void ShowCertificateStore(ObjectEventArgs args, X509Certificate2Collection showcollection,X509Certificate2 m_certificate,string caption)
        {
            UiSystem.Instance.Factory.UserInterface.Forms.ShowCertificateStore(args, showcollection, m_certificate, caption);
        }

        private void ShowCertificate(IntPtr parentHandle, X509Certificate2 certificate)
        {
            UiSystem.Instance.Factory.UserInterface.Forms.ShowCertificate(parentHandle, certificate);
        }

        public override List<QueryTemplateCore> GetQueryTemplatesList()
        {
            var templates = base.GetQueryTemplatesList();

            return templates;
        }
        public event Action<string> ExternalBdOpenRequest;

        public void PerformExternalBdOpenRequest(string lrn)
        {
            // Copying the event into a local first means a handler removed after the null check
            // cannot cause a null call. With no subscribers the request is dropped.
            var localEvent = this.ExternalBdOpenRequest;
            if (localEvent != null)
                localEvent(lrn);
        }

        public IUiForm EmvListForm { get; internal set; }
        /// <summary>
        /// The same full key is used when the command is added and when it is moved in
        /// AfterDefineMenu, so the two calls always refer to the same item.
        /// </summary>
        string MdfPpmBarSiustiPranesima
        {
            get
            {
                return GetFullKey("MdfPpm", "SiustiPranesima");
            }
        }
        string MdfPpmBarMdasPranesimai
        {
            get
            { 
                return GetFullKey("MdfPpm", "MdasPranesimai");
            }
        }
        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);

            menu.AddSeparator("QuickAccess", "", "");
            // The command is enabled only while IsBdDocumentActive returns true.
            menu.AddCommand("QuickAccess", "SiustiPranesimaMdas", Lang.GetString("SiustiPranesimaMdas"), () => this.SendEmvMessage(), BitmapResources.emvsend,
                isActiveMethod: IsBdDocumentActive);
            menu.AddCommand("QuickAccess", "MdasPranesimai", Lang.GetString("MdasPranesimai"), () => ArchiveLauncher.ShowMdiForm(ArchiveKind.EmVartai), BitmapResources.emvartai1);

            menu.AddCommand("MdfPpm", MdfPpmBarSiustiPranesima, Lang.GetString("SiustiPranesimaMdas"), () => this.SendEmvMessage(), BitmapResources.emvsend,
                isActiveMethod: IsBdDocumentActive);
            menu.AddCommand("MdfPpm", MdfPpmBarMdasPranesimai, Lang.GetString("MdasPranesimai"), () => ShowMdiForm(() => new MdasListUiModelForm<TraderLog>()), BitmapResources.emvartai1);
            menu.AddCommand("MdfPpm", "MdasAtstovai", Lang.GetString("MdasAtstovai"), () => ShowRepresentatives());

        }

        public override void AfterDefineMenu(MenuDescriptorCore menu)
        {
            base.AfterDefineMenu(menu);

            // Places the send command before the save-to-file item and the messages list after it.
            // This needs the customs factory's item to exist in the same menu.
            menu.MoveItemBefore(MdfPpmBarSiustiPranesima, CustomsModuleFactory.MdfPpmBarIssaugotiIFaila);
            menu.MoveItemAfter(MdfPpmBarMdasPranesimai, CustomsModuleFactory.MdfPpmBarIssaugotiIFaila);

        }
        private bool IsBdDocumentActive()
        {
            // If the customs module's factory is not a CustomsModuleFactory, the cast yields null
            // and the commands report inactive.
            CustomsModuleFactory customsFactory = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;
            return customsFactory?.IsBdOrHxDocumentActive() ?? false;
        }


        /// <summary>
        /// async void: exceptions thrown by the awaited archive or send are not returned to the
        /// menu command that started it.
        /// </summary>
        public async void SendEmvMessage()
        {
            // With the confirmation flag on, any answer other than 1 cancels before the document
            // is even looked up.
            if (MuitineApplication.Environment.CustomsModule._send_mdas_chk)
            {
                if (UiWarnBox.Show(Lang.GetString("ArSiustiIMdas"), Lang.GetString("TRN_MSGBTN_YESNO"), LangSys.GetString(nameof(CORE_MainMethods.MSG_DEMESIO)), UiMessageBoxIcon.Exclamation) != 1)
                    return;
            }
            MuitineDocumentHead document = GetActiveMuitineDocument();
            if (document == null)
                return;
            BDDocument bdDocument = document as BDDocument;
            if (bdDocument != null)
            {
                BDHeader bdHeader = bdDocument.Header;
                // The warning applies only when all four conditions hold: D001 is "TR", trimmed
                // D013 is "TIR", the _l01_kontr flag is set and Skolmuit_d is empty. A result of 2
                // stops the send, and any other result continues.
                if (bdHeader.D001.Value == "TR" && bdHeader.D01.D013.Value.Trim() == "TIR" && MuitineApplication.Environment.CustomsModule._l01_kontr && bdHeader.NctsMdasData.Skolmuit_d.Value.IsEmpty())
                {
                    int choose = (int)UiWarnBox.Show(Lang.GetString("NenurodytaTIRKnygelesData"), Lang.GetString(nameof(Lang.siustiNutaukti)), LangSys.GetString(nameof(CORE_MainMethods.MSG_DEMESIO)), UiMessageBoxIcon.Exclamation);
                    if(choose == 2)
                        return;
                }
            }
            // The document is archived before the communicator runs, so the archive holds the same
            // version that is sent.
            await document.ToArchiveAsync();

            await RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.DeclarationCreateEmvForm, TraderApplicationMode.Send, document, logInfoControl: true);
        }

        public override void AfterMainFormShown()
        {
            base.AfterMainFormShown();
            // Automatic updating starts only when PAR_EMVAUTOREFRESH is on. It runs through the
            // task manager, so showing the main form does not wait for it.
            if (MuitineApplication.Environment.EmvModule.PAR_EMVAUTOREFRESH)
                MuitineApplication.Environment.TaskManager.StartNew(async () => await EmvSystemCommunicatorUiExtensions.StartAutomaticUpdate());
        }

        public void ShowRepresentatives()
        {
            try
            {
                // Throws UnauthorizedAccessException when either the MDAS module or its parameters
                // are inactive. The catch below shows that error like any other.
                MdasParameters mdasParameters = new MdasParameters();
                mdasParameters.Initialize();

                if (!MuitineApplication.Environment.MdasModule.IsActive || !mdasParameters.IsActive)
                    throw new UnauthorizedAccessException(Lang.GetString("MdasModulisNeaktyvus"));

                EmvParameters emvParameters = new EmvParameters();
                emvParameters.FillFromTraderParameters(mdasParameters);

                MDASCertificate certificate = new MDASCertificate();
                // Only a certificate with a private key is accepted. If the user cancels
                // selection, the method returns without showing the list.
                certificate.m_lPrivateKeyRequired = true;
                if (!certificate.SetCertificate(Lang.GetString("PasirinkiteAdministratoriausSertifikata")))
                    return;

                // The chosen administrator certificate's thumbprint becomes the signing
                // certificate for the representatives form.
                emvParameters.SignCert = certificate.GetThumbPrint();

                ShowMdiForm(()=> new RepresentativeListUiModelForm(emvParameters));
            }
            catch (Exception ex)
            {
                UiSystem.ShowException(ex);
            }
        }
    }
}
