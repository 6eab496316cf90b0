/*
 * Edits the contact and mail-server settings used when sending a BD document, and then sends it.
 * Values are read from the customs module environment into a PpmDataSource and shown through
 * lazily built bound controls. On Save they are written back to the environment, and then the data
 * source's exporter runs in PPMSend mode for the active BD document. The options button opens a
 * second instance of this controller with SetOnlyOptions set, which edits only server and port on
 * a copy. That instance's Save stops early, and the host copies the two values back only when the
 * dialog returns 1.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;

using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Core.Application;

using Fendezo.Muitine.Customs.PPMExport;

using System.Collections.Generic;


using Lazy_UiModelControl = System.Lazy<Fendezo.Klevas.Core.Controls.UiModelControl>;

namespace Fendezo.Muitine.Customs.BD.Email
{

    public class SendBDUiModelController : UiModelController<PpmDataSource>
    {
        #region Fields
        /// <summary>
        /// Each control is built by its factory delegate on first access through the matching
        /// property, so a descriptor that reads only some properties creates only those controls.
        /// </summary>
        private Lazy<UiModelControl> contactPersonTextBox;
        private Lazy<UiModelControl> emailAddressTextBox;
        private Lazy<UiModelControl> phoneNoTextBox;
        private Lazy<IUiBindableControl> remarksEditBox;
        private Lazy<IUiButtonControl> optionsButton;
        private Lazy<UiModelControl> emailServerTextBox;
        private Lazy<UiModelControl> serverPortTextBox;

        /// <summary>
        /// When true, Save reports success without storing settings or sending; ShowOptions sets it
        /// on the nested controller that edits server and port.
        /// </summary>
        private bool setOnlyOptions = false;
        #endregion

        #region Constructors
        public SendBDUiModelController(){}

        public SendBDUiModelController(Factory factory, PpmDataSource dataSource) : base(factory, dataSource)
        {

       
        }

        public bool SetOnlyOptions
        {
            get
            {
                return setOnlyOptions;
            }
            set
            {
                setOnlyOptions = value;
            }
        }
        #endregion

        #region Controls

        public UiModelControl ContactPersonTextBox { get { return contactPersonTextBox.Value; } }
        public UiModelControl EmailAddressTextBox { get { return emailAddressTextBox.Value; } }

        public UiModelControl PhoneNoTextBox { get { return phoneNoTextBox.Value; } }

        public IUiBindableControl RemarksEditBox { get { return remarksEditBox.Value; } }

        public IUiButtonControl OptionsButton { get { return optionsButton.Value; } }

        public UiModelControl EmailServerTextBox { get { return emailServerTextBox.Value; } }
        public UiModelControl ServerPortTextBox { get { return serverPortTextBox.Value; } }

        #endregion

        #region Methods

        /// <summary>
        /// Marks the controller editable, loads stored settings into the data source and calls the
        /// base, and only then assigns the lazy factories; the factories run later, when the
        /// control properties are first read.
        /// </summary>
        protected override void InitializeControls()
        {
            IsEditMode = true;

            InializeData();

            base.InitializeControls();

            contactPersonTextBox = new Lazy_UiModelControl(() =>
            {
                var control = GetControl("contactPersonTextBox", Lang.GetString("ContactPerson"), Factory.UserInterface.TextBoxes.TextBox, 
                                                                                                   Factory.UserInterface.TextBoxes.ViewTextBox);
                control.SetBinding(dataSource, "ContactPerson");
                control.Resizable = true;
                control.IsEditMode = true;
                return control;
            });


            emailAddressTextBox = new Lazy_UiModelControl(() =>
            {
                var control = GetControl("emailAddressTextBox", Lang.GetString("EmailLabel"), Factory.UserInterface.TextBoxes.TextBox,
                                                                          Factory.UserInterface.TextBoxes.ViewTextBox);
                control.SetBinding(dataSource, "EmailAddress");
                control.Resizable = true;
                control.IsEditMode = true;

                // On validation, non-null text that Utilities.IsEmailValid rejects raises an
                // exception that is caught right away: the control shows it as an error and the
                // event is cancelled.
                control.Edit.Validating += (sender, e) =>
                {
                    try
                    {
                        var txt = (sender as IUiControl).Text.ToString();

                        if (txt != null)
                        {
                            if (!Utilities.IsEmailValid(txt))
                                throw new Exception(Lang.GetString("EmailAddressIsNotCorrect"));

                        }
                    }
                    catch (Exception ex)
                    {
                        (sender as IUiControl).SetError(ex, true);
                        e.Cancel = true;

                    }
                };

                return control;
            });


            phoneNoTextBox = new Lazy_UiModelControl(() =>
            {
                var control = GetControl("phoneNoTextBox", Lang.GetString("TelefonoNr"),  Factory.UserInterface.TextBoxes.TextBox,  
                                                                                        Factory.UserInterface.TextBoxes.ViewTextBox);
                control.SetBinding(dataSource, "PhoneNo");
                control.Resizable = true;
                control.IsEditMode = true;
                return control;
            });

            // Plain edit box without a label, bound to Remarks through IBindable and given a fixed
            // 400 by 220 size.
            remarksEditBox = new Lazy<IUiBindableControl>(() =>
            {
                var control = Factory.UserInterface.TextBoxes.EditBox;
                ((IBindable)control).SetBinding(dataSource, "Remarks");
                ((IUiControl)control).IsEditMode = true;
                ((IUiControl)control).Size = new Size(400, 220);
                return control;
            });


            // Its Click runs ShowOptions, which edits server and port in a separate dialog.
            optionsButton = new Lazy<IUiButtonControl>(() => 
            {
                var control = Factory.UserInterface.Buttons.Button as IUiButtonControl;
                control.Text = Lang.GetString("Nustatymai");
                control.Click += ShowOptions;
                control.IsEditMode = true;
                return control;
            });


            emailServerTextBox = new Lazy_UiModelControl(() =>
            {
                var control = GetControl("emailServerTextBox", Lang.GetString("AdresasLabel"), Factory.UserInterface.TextBoxes.TextBox,
                                                                          Factory.UserInterface.TextBoxes.ViewTextBox);
                control.SetBinding(dataSource, "Server");
                control.IsEditMode = true;
                control.Width = 250;
                return control;
            });

            serverPortTextBox = new Lazy_UiModelControl(() =>
            {
                // The port uses the integer text box and its view counterpart.
                var control = GetControl("serverPortTextBox", Lang.GetString("Portas"), Factory.UserInterface.NumberBoxes.IntegerTextBox,
                                                                        Factory.UserInterface.NumberBoxes.ViewIntegerTextBox);
                control.SetBinding(dataSource, "Port");
                control.IsEditMode = true;
                return control;
            });

        }

        /// <summary>
        /// Copies the five stored settings from the customs module environment into the data
        /// source; Save writes the same five members back through their Value properties.
        /// </summary>
        private void InializeData()
        {
            dataSource.ContactPerson = MuitineApplication.Environment.CustomsModule._EMail_cKontaktAsm;
            dataSource.EmailAddress = MuitineApplication.Environment.CustomsModule._EMail_cElPast;
            dataSource.PhoneNo = MuitineApplication.Environment.CustomsModule._EMail_cTelef;
            dataSource.Server = MuitineApplication.Environment.CustomsModule._EMail_cServerAdr;
            dataSource.Port = MuitineApplication.Environment.CustomsModule._EMail_nServerPort;
        }

        /// <summary>
        /// Works on a fresh PpmDataSource seeded with only the current server and port, so
        /// cancelling the dialog leaves this controller's values untouched.
        /// </summary>
        private void ShowOptions(object sender, EventArgs e)
        {

            PpmDataSource dt = new PpmDataSource(() => new BdPPMExporter());
            // SetOnlyOptions makes the nested controller's Save return before it touches the
            // environment or sends anything.
            SendBDUiModelController controller = new SendBDUiModelController(Factory, dt) { IsEditMode = true, SetOnlyOptions = true};

            controller.DataSource.Server = dataSource.Server;
            controller.DataSource.Port = dataSource.Port;

            SendBDOptionsUiModelForm form = new SendBDOptionsUiModelForm();
            form.Initialize( controller, false);
            IUiForm bdForm = form.GetControl() as IUiForm;

            // Server and port are copied back only when the dialog result is 1; any other result
            // discards the edits.
            if (bdForm.UiShowDialog() == 1)
            {
                dataSource.Server = controller.DataSource.Server;
                dataSource.Port = controller.DataSource.Port;
            }
        }

        /// <summary>
        /// Marks success first, so the SetOnlyOptions early return still counts as a successful
        /// save.
        /// </summary>
        public override async Task Save()
        {
            try
            {
                await Task.CompletedTask;
                IsSaveActionSuccess = true;

                if (SetOnlyOptions)
                    return;

                // The edited settings are stored in the environment before sending, so they are
                // already written when the export runs and stay written if it throws.
                MuitineApplication.Environment.CustomsModule._EMail_cKontaktAsm.Value = dataSource.ContactPerson;
                MuitineApplication.Environment.CustomsModule._EMail_cElPast.Value = dataSource.EmailAddress;
                MuitineApplication.Environment.CustomsModule._EMail_cTelef.Value = dataSource.PhoneNo;
                MuitineApplication.Environment.CustomsModule._EMail_cServerAdr.Value = dataSource.Server;
                MuitineApplication.Environment.CustomsModule._EMail_nServerPort.Value = dataSource.Port;

                // The active document is cast with as; if it is not a BDDocument, the head list
                // below holds null.
                BDDocument bd = (MuitineApplication.Environment.CustomsModule.Factory as ModelCommandsFactory)
                    .GetActiveMuitineDocument() as BDDocument;

                var exporter = dataSource.Exporter;
                // The exporter sends exactly this one document head.
                exporter.HeadDocument = new List<MuitineDocumentHead> { bd };
                exporter.Mode = PPMExporterMode.PPMSend;

                var args = new DataTaskEventArgs(Lang.GetString("SendingPPMFiles"), exporter, false);
                UiSystem.RunDataTaskForm(args, true);

            }
            catch (OrmErrorHandlerException ex)
            {
                // ORM handler errors are flagged as failures and rethrown to the caller; every
                // other exception is shown in a box and swallowed.
                IsSaveActionSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
            }
            finally
            {
                // Runs on every path, including the SetOnlyOptions early return and the rethrow.
                ShowExceptions();
            }
        }


        #endregion
    }

}
