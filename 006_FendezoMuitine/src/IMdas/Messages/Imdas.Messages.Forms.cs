/*
 * Builds the dialog forms that compose and send customs messages for an HxDocument. The abstract
 * base creates the controller, lays out the command buttons, and validates and sends the document.
 * Small subclasses supply the message number, descriptor, caption and size. The static Get methods
 * prepare a document (from a TraderLog record or passed in), stamp its current message and times,
 * hook the company-picker requests and pick the subclass by message number. On accept, the base
 * resolves the message type from document kind and subkind, then runs an EmvSystemCommunicator
 * inside a data task form.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Drawing;
using System.Threading.Tasks;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Mdas.Messages;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.Emv;

namespace Fendezo.Muitine.IMdas.Messages
{
    public abstract class IMDASMessageForm : MuitineEditForm
    {
        /// <summary>
        /// When true, GetCommandsContainer adds a third button that accepts in Save mode; Get
        /// assigns it before Initialize.
        /// </summary>
        public bool WithSaveButton { get; set; } = false;
        protected abstract CustomsMessageNumber CustomsMessageNumber { get; }
        protected abstract IMDASMessageFormDescriptor CreateDescriptor();
        /// <summary>
        /// Mode handed to the communicator in the parameterless AcceptAction; it is MessageSending
        /// unless the current accept carries another TraderApplicationMode.
        /// </summary>
        private TraderApplicationMode runnerMode = TraderApplicationMode.MessageSending;
        public IMDASMessageForm() : base(null)
        {
            UiFormStyle = UiFormStyle.MinimizingFixedDialog;
        }

        /// <summary>
        /// Null when Controller is not an HxDocumentUiModelController or it has no data source.
        /// </summary>
        protected HxDocument hx => controller?.DataSource;
        protected HxDocumentUiModelController controller { get { return Controller as HxDocumentUiModelController; } }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The as-cast turns any data source that is not an HxDocument into null.
            var reval = new HxDocumentUiModelController(factory, dataSource as HxDocument);
            reval.IsEditMode = true;
            return reval;
        }

        protected override async Task AcceptAction(AcceptEventArgs args)
        {
            try
            {
                // Only a TraderApplicationMode in AdditionalParameters changes the mode; null or
                // any other value falls back to MessageSending.
                if (args.AdditionalParameters != null && args.AdditionalParameters is TraderApplicationMode) runnerMode = (TraderApplicationMode)args.AdditionalParameters;
                else runnerMode = TraderApplicationMode.MessageSending;

                await base.AcceptAction(args);
            }
            finally
            {
                // Reset in finally, so a later plain accept never reuses Save mode, even after the
                // base accept throws.
                runnerMode = TraderApplicationMode.MessageSending;
            }
        }

        protected override IUiContainer GetCommandsContainer()
        {
            // Assumes the base container implements IUiInputContainer.
            var container = (IUiInputContainer)base.GetCommandsContainer();
            if (WithSaveButton)
            {
                CommandsAlignment = ContentAlignment.BottomCenter;

                // Sized for the three buttons placed at positions 0, 1 and 2 below, with tab order
                // matching.
                container.Initialize(1, 3);

                var Button = Factory.UserInterface.Buttons.Button;

                Button.Caption = Lang.GetString("ISSAUGOTI");

                Button.Click += bem;

                container.Set(Button, 0, 0);
                container.Set(SaveButton, 1, 0);
                container.Set(CancelButton, 2, 0);
                Button.TabIndex = 0;
                SaveButton.TabIndex = 1;
                CancelButton.TabIndex = 2;
            }

            // Runs with or without the extra button, so SaveButton always acts as the send
            // command.
            SaveButton.Text = Lang.GetString("Siusti");
            SaveButton.Enabled = true;

            CancelButton.Text = Lang.GetString("Atsisakyti");
            return container;
        }

        protected override async Task AcceptAction()
        {
            await base.AcceptAction();

            // Nothing is validated or sent when the base accept failed.
            if (!IsAcceptActionSuccess) return;

            // The order matters: CurrentMessage must be set from the resolved message type before
            // the invisible fields are filled and the document is validated. GetMessageType must
            // return a type here, because its Name is read.
            this.hx.BeforeLogicValidate();
            // The system is IMDAS for IMDAS documents and MUITINE otherwise.
            hx.CurrentMessage = CustomsMessageNumberExtension.FromName(GetMessageType().Name, hx.IsIMdas ? CustomsSystemName.IMDAS : CustomsSystemName.MUITINE);
            hx.FillInvisibleFields();

            hx.Validate();

            var runner = new EmvSystemCommunicator();
            runner.Caller = EmvSystemCommunicatorCaller.IMDASMessageForm;
            runner.AttachUiEvents();
            runner.Mode = runnerMode;
            runner.Source = this.hx;
            runner.TargetType = GetMessageType();
            DataTaskEventArgs dataArgs = new DataTaskEventArgs(Lang.GetString("AtnaujintiPranesimuBukle"), runner);
            // runner.Result is read once the data task form returns.
            UiSystem.RunDataTaskForm(dataArgs);

            // On an error result, the result is marked loaded and the accept is flagged as failed,
            // leaving the changed flags untouched.
            if (runner.Result.IsError)
            {
                runner.Result.IsLoaded = true;
                this.IsAcceptActionSuccess = false;
                return;
            }

            // After a successful send, the form and the document are both marked unchanged.
            IsChanged = this.hx.IsChanged = false;
        }

        /// <summary>
        /// Maps the document to a kind and subkind for the CustomsMessageInfo lookup. For a
        /// document that is not IMDAS, or a null hx, the kind is COMPLEMENTS for NDA and EXPORT
        /// otherwise, with subkind IMP. An IMDAS document uses its SubKind as the kind. Example: an
        /// IMDAS simplified import declaration on the HX14 form (number _2) gives kind = SubKind
        /// and subkind DDR06.
        /// </summary>
        private Type GetMessageType()
        {
            var declarationSubkInd = CustomsDocumentSubkind.IMP;
            var declarationKind = CustomsDocumentKind.IMPORT;

            if (!(hx?.IsIMdas ?? false))
            {
                declarationKind = hx?.DocumentKind == MuitineDocumentType.NDA
                    ? CustomsDocumentKind.COMPLEMENTS
                    : CustomsDocumentKind.EXPORT;
            }
            else
            {
                declarationKind = this.hx.SubKind;

                // IMPORT_COMPLEMENTS takes the NDA subkind; the DDR06 checks below apply only to
                // other subkinds, and anything unmatched stays IMP.
                if (this.hx.SubKind == CustomsDocumentKind.IMPORT_COMPLEMENTS) declarationSubkInd = CustomsDocumentSubkind.NDA;
                else
                {
                    if (hx?.DocumentKind == MuitineDocumentType.EXPORT_DECLARATION && hx?.SubKind == CustomsDocumentKind.EXPORT_OTHER_COUNTRY_MOV &&
                        this.CustomsMessageNumber.In(CustomsMessageNumber._18))
                        declarationSubkInd = CustomsDocumentSubkind.DDR06;
                    else if (hx?.DocumentKind == MuitineDocumentType.SIMPLIFIED_IMPORT_DECLARATION &&
                        this.CustomsMessageNumber.In(CustomsMessageNumber._18, CustomsMessageNumber._2))
                        declarationSubkInd = CustomsDocumentSubkind.DDR06;
                }
            }

            // The lookup always uses the IMDAS system, and it yields null when no entry matches.
            var reval = CustomsMessageInfo.Get(declarationKind, declarationSubkInd, CustomsMessageNumber,
                CustomsSystemName.IMDAS)?.Type;
            return reval;
        }

        public override IUiControl GetControl()
        {
            var ctrl = base.GetControl() as IUiForm;
            // Every message form gets a white background, and subclasses adjust size on top of
            // this.
            ctrl.BackColor = Color.White;

            return ctrl;
        }

        /// <summary>
        /// Rebuilds the document from a trader log record, then follows the same path as the
        /// document overload.
        /// </summary>
        internal static IMDASMessageForm Get(Factory factory, TraderLog record,
            CustomsMessageNumber messageNumber, ICustomsMessage requestMessage = null)
        {
            var document = HxFromTraderLog(record);
            return Get(factory, document, messageNumber, requestMessage);
        }

        private static HxDocument HxFromTraderLog(TraderLog record)
        {
            // Takes the latest logged message numbered _5 or _1; when there is none,
            // customsMessage stays null.
            var message = record.MessagesList.LastOrDefault(item => item.Info.Message == CustomsMessageNumber._5 || item.Info.Message == CustomsMessageNumber._1);
            var customsMessage = message?.CustomsMessage;
            var document = new HxDocument();

            // The document is reloaded in REPEAT_BY_PMF mode from the record's identity and file
            // fields, from an external location.
            var args = new MuitineDocumentEditArgs
            {
                Identity = record.ilogid,
                PmfFile = record.cbdidnr,
                BdkType = record.clrnnum,
                Mode = DocumentEngineMode.REPEAT_BY_PMF,
                DocumentLocation = MuitineDocumentLocation.EXT
            };

            args.DocumentKind = MuitineDocumentType.IMPORT_DECLARATION;
            // NDA is chosen only when that message's kind is COMPLEMENTS; otherwise, including
            // when no message was found, it stays IMPORT_DECLARATION.
            if (customsMessage?.Info.Kind == CustomsDocumentKind.COMPLEMENTS) args.DocumentKind = MuitineDocumentType.NDA;

            document.PrepareData(args);
            // Owner is the current environment user.
            document.AssignOwner(MuitineApplication.Environment.UserName);
            return document;
        }

        public static IMDASMessageForm Get(Factory factory, HxDocument document,
            CustomsMessageNumber messageNumber,
            ICustomsMessage requestMessage = null,
            bool withSaveButton = false)
        {
            // Only message _70 is prefilled from the request message, which may be null since it
            // defaults to null.
            if (messageNumber == CustomsMessageNumber._70)
            {
                document.FillFromHx60(requestMessage);
            }

            // CurrentMessage is set before FillToSerializableFields, and both response timestamps
            // take the current local time.
            document.CurrentMessage = messageNumber;
            document.FillToSerializableFields();
            document.answerDateTime.Value = DateTime.Now;
            document.Declaration.arrivalNotificationDateAndTime.Value = DateTime.Now;
            AttachDocumentEvents(document);
            // An unmapped message number throws here, after the document has already been
            // modified.
            var reval = CreateForm(messageNumber);
            reval.WithSaveButton = withSaveButton;
            reval.Initialize(factory, document);
            return reval;
        }

        /// <summary>
        /// Wires the home and foreign company requests to modal picker dialogs, whose result
        /// decides eventArgs.Cancel. Exceptions are shown in a message box instead of being
        /// rethrown.
        /// </summary>
        private static void AttachDocumentEvents(HxDocument document)
        {
            try
            {
                document.ChooseHomeCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
                {
                    var frm = new Basic.UserDB.OrgaListPickerUiModeForm<Basic.UserDB.Organizacijos.orgalie>((args) => new Basic.UserDB.OrgalieEditUiModelDescriptor(args));
                    frm.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return frm;
                }, eventArgs);

                document.ChooseForeignCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
                {
                    var frm = new Basic.UserDB.OrgaListPickerUiModeForm<Basic.UserDB.Organizacijos.orgauzs>((args) => new Basic.UserDB.OrgauzsEditUiModelDescriptor(args));
                    frm.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return frm;
                }, eventArgs);

                // Validation mode is turned on only when both handlers attached without an
                // exception.
                document.IsValidationMode = true;
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
                document = null;
            }
        }

        /// <summary>
        /// Shows a picker dialog for a document request and reports the outcome through
        /// eventArgs.Cancel: OK clears it, any other result sets it.
        /// </summary>
        protected static void ShowRequestForm(Func<UiModelForm> formGetter, DataSourceEventArgs eventArgs)
        {
            // Calls from a non-UI thread re-enter this method on the main form's thread and block
            // until it finishes, so Cancel is set when the caller resumes.
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var del = new Action<Func<UiModelForm>, DataSourceEventArgs>(ShowRequestForm);
                var operation = UiSystem.MainForm.BeginInvoke(del, formGetter, eventArgs);
                var handle = operation.AsyncWaitHandle;
                handle.WaitOne();
                return;
            }

            if (UiSystem.ShowDialog(() =>
            {
                var reval = formGetter();
                return reval.GetControl() as IUiForm;
            }) == UiFormResult.OK)
            {
                eventArgs.Cancel = false;
            }
            else
            {
                eventArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Subclasses compute CustomsMessageNumber from hx, which GetMessageType reads, so the
        /// controller and its data source must exist before the descriptor is built.
        /// </summary>
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var reval = CreateDescriptor();
            reval.MessageType = GetMessageType();
            reval.Title = this.GetCaption();
            reval.Initialize(Factory);

            return reval;
        }

        /// <summary>
        /// Maps each supported message number to its form subclass; the subclass may report a
        /// different number once a document is attached.
        /// </summary>
        private static IMDASMessageForm CreateForm(CustomsMessageNumber messageNumber)
        {
            IMDASMessageForm reval = null;

            switch (messageNumber)
            {
                case CustomsMessageNumber._19: reval = new HX07IMDASMessageForm(); break;
                case CustomsMessageNumber._72: reval = new HX11IMDASMessageForm(); break;
                case CustomsMessageNumber._2: reval = new HX14IMDASMessageForm(); break;
                case CustomsMessageNumber._18: reval = new HX47IMDASMessageForm(); break;
                case CustomsMessageNumber._25: reval = new HXATIMDASMessageForm(); break;
                case CustomsMessageNumber._70: reval = new HXRDIMDASMessageForm(); break;
                case CustomsMessageNumber._22: reval = new HX83IMDASMessageForm(); break;

                default: throw new ArgumentException("Invalid message specification.");
            }

            return reval;
        }
        /// <summary>
        /// Handler for the extra button: accepts the form in Save mode.
        /// </summary>
        private void bem(object sender, EventArgs e) => OnAcceptClick(sender, new AcceptEventArgs
        {
            AdditionalParameters = TraderApplicationMode.Save
        });

    }

    /// <summary>
    /// Reports _70 for NDA and import declarations and _88 for any other kind; it reads hx, so it
    /// needs a data source.
    /// </summary>
    public class HXRDIMDASMessageForm : IMDASMessageForm
    {
        protected override CustomsMessageNumber CustomsMessageNumber
        {
            get
            {
                CustomsMessageNumber reval = CustomsMessageNumber._70;
                if (hx.DocumentKind.In(MuitineDocumentType.NDA, MuitineDocumentType.IMPORT_DECLARATION))
                    reval = CustomsMessageNumber._70;
                else reval = CustomsMessageNumber._88;
                return reval;
            }
        }

        protected override IMDASMessageFormDescriptor CreateDescriptor() => new HXRDIMDASMessageDescriptor(this.controller);

        protected override string GetCaption() => Lang.GetString("HRDMessage");

        public override IUiControl GetControl()
        {
            var reval = base.GetControl() as IUiForm;
            reval.AutoSize = false;
            reval.AutoAdjustDimensions = false;
            reval.Size = new Size(600, 700);
            return reval;
        }
    }

    /// <summary>
    /// Fixed message number _25, with a 600 by 500 dialog.
    /// </summary>
    public class HXATIMDASMessageForm : IMDASMessageForm
    {
        protected override CustomsMessageNumber CustomsMessageNumber => CustomsMessageNumber._25;

        protected override IMDASMessageFormDescriptor CreateDescriptor() => new HXATIMDASMessageDescriptor(this.controller);

        protected override string GetCaption() => Lang.GetString("HATMessage");

        public override IUiControl GetControl()
        {
            var reval = base.GetControl() as IUiForm;
            reval.AutoSize = false;
            reval.AutoAdjustDimensions = false;
            reval.Size = new Size(600, 500);
            return reval;
        }
    }

    /// <summary>
    /// Message _2 form; it can only be opened for documents that pass the invalidation check.
    /// </summary>
    public class HX14IMDASMessageForm : IMDASMessageForm
    {
        protected override CustomsMessageNumber CustomsMessageNumber => CustomsMessageNumber._2;

        protected override IMDASMessageFormDescriptor CreateDescriptor() => new HX14IMDASMessageDescriptor(this.controller);

        protected override string GetCaption() => Lang.GetString("H14Message");

        public override void Initialize(IUiModelController controller, bool isFromBase = false)
        {
            var document = controller.OrmDataRow as HxDocument;
            // A data row that is not an HxDocument, or that fails CheckInvalidationPossible,
            // throws before base initialization.
            if (!(document?.CheckInvalidationPossible() ?? false)) throw new OrmIntegrityException(Lang.GetString("InvalidationMessageImpossible"));
            base.Initialize(controller, isFromBase);
        }
    }

    /// <summary>
    /// Reports _72 by default and _100 for export declarations with subkind
    /// EXPORT_OTHER_COUNTRY_EXIT; CreateForm reaches this class only through _72.
    /// </summary>
    public class HX11IMDASMessageForm : IMDASMessageForm
    {
        protected override CustomsMessageNumber CustomsMessageNumber
        {
            get
            {
                var reval = CustomsMessageNumber._72;
                if (hx.DocumentKind == MuitineDocumentType.EXPORT_DECLARATION &&
                 hx.SubKind == CustomsDocumentKind.EXPORT_OTHER_COUNTRY_EXIT)
                    reval = CustomsMessageNumber._100;

                return reval;
            }
        }

        protected override IMDASMessageFormDescriptor CreateDescriptor() => new HX11IMDASMessageDescriptor(this.controller);

        protected override string GetCaption() => Lang.GetString("H11Message");
    }
}
