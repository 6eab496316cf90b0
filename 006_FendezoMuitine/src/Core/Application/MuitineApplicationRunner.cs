/*
 * Runs startup and shutdown for the customs application on top of ApplicationRunnerCore. It
 * registers services, creates a MuitineEnvironment, copies runner flags onto it, and connects the
 * environment's UI request events to dialogs that run on the UI synchronization context. After
 * connecting, outside test and authorized-trader mode, it runs the updater. The updater may do a
 * fresh-install pass first, then post-install updates, an installation or a classification
 * refresh, depending on the result flags. Once the main form shows, it either starts the
 * EMV-to-Fox communicator or restores current documents and starts their timer. Closing runs the
 * archive shutdown once, collects document heads from closing child forms and passes them to the
 * final close step.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Login;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Utilities;
using Fendezo.Muitine.Core.Application.Hasp;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.ExternalOrder;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.SVS;
using Fendezo.Muitine.Warehouse.Runners;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using muitine.server.Shared.Services.CloudHasp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// Overrides hooks of the base runner. Callers must set the public properties and call the
    /// checksum setters before ConfigureInitializeRequests runs, because that hook is where these
    /// values are copied onto the environment; values changed later are not copied by this class.
    /// </summary>
    public class MuitineApplicationRunner : ApplicationRunnerCore
    {
        /// <summary>
        /// Created in the constructor; its token is used to create the current-documents timer in
        /// RunCurrentDocuments.
        /// </summary>
        CancellationTokenSource applicationCancelationTokenSource;
        public string ApplicationId { get; set; } = "";

        /// <summary>
        /// Invoked as the last step of ConfigureDependencies, so anything it registers comes after
        /// the defaults there; with Microsoft dependency injection the last registration of a
        /// service type is the one resolved for a single service.
        /// </summary>
        public Action<Microsoft.Extensions.DependencyInjection.ServiceCollection> ExternalConfigureDependencies { get; set; } = null;

        /// <summary>
        /// When true, a MustRunInstallation result from the updater is skipped; MustRunUpdates and
        /// classification updates still run.
        /// </summary>
        public bool IgnoreUpdate { get; set; } = false;

        /// <summary>
        /// Set by the updater's PreviewWhatsNewFormRequest to the event's source object as a string
        /// (null if it is not a string); read after the main form shows to decide whether the
        /// what's-new form opens.
        /// </summary>
        private string whatsNewView = "";

        public MuitineApplicationRunner(Klevas.Core.Controls.Factory factory, string homeDirectory, string userDirectory, bool isTestMode = false) : base(factory, homeDirectory, userDirectory, isTestMode)
        {
            // Static, so it applies to the whole process rather than to this runner, and it is set
            // before the base runner creates any environment.
            Klevas.Core.Orm.DatabaseMysql.AlwaysUtf8 = true;
            this.applicationCancelationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Logging comes first so the exception is recorded even when no box is shown.
        /// ObjectDisposedException is logged but never shown, and the box only appears once the UI
        /// system is initialized. The empty catch keeps a failure while logging or showing from
        /// raising a second exception out of this handler.
        /// </summary>
        protected override void Application_ThreadException(Object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                AppLog.LogException(e.Exception);
                if (e.Exception is ObjectDisposedException) return;
                if (UiSystem.IsInitialized) UiExceptionBox.Show(e.Exception);
            }
            catch (Exception) { }

        }

        /// <summary>
        /// ConfigureHttp runs for any MuitineEnvironment. The update check is skipped in test mode
        /// and in authorized-trader mode; its condition reads IsAuthorizedTraderMode through a
        /// cast, so this branch expects a MuitineEnvironment.
        /// </summary>
        protected override void ConfigureAfterConnect(ApplicationEnvironmentCore environment)
        {
            (environment as MuitineEnvironment)?.ConfigureHttp();

            if (!(environment.IsTestMode) &&  !((environment as MuitineEnvironment).IsAuthorizedTraderMode)) {
                RunApplicationUpdater(environment as MuitineEnvironment);
            }
        }

        /// <summary>
        /// Copies the runner-level flags onto the environment and subscribes handlers to its UI
        /// requests; for an environment that is not a MuitineEnvironment nothing is done.
        /// </summary>
        protected override void ConfigureInitializeRequests(ApplicationEnvironmentCore coreEnvironment)
        {
            MuitineEnvironment environment = coreEnvironment as MuitineEnvironment;
            if (environment != null)
            {
                CustomsSystem.ConfigureSecurityProtocols();
                environment.ApplicationId = ApplicationId;
                environment.IsAuthorizedTraderMode = isAuthorizedTraderMode;
                environment.IsAuthorizedTraderUserAdministrator = isAuthorizedTraderAdministrator;
                environment.IgnorePasswordMode = ignorePasswordMode;
                environment.IsMdasSendMode = IsMdasSendMode;
                environment.Signature = Signature;
                // The test data tree is built from the base runner's home and user directories,
                // and only in test mode.
                if (environment.IsTestMode) environment.InitializeTestDataTree(base.HomeDirectory, base.UserDirectory);

                environment.UserConnectionRequest += OnUserConnectionRequest;
                environment.VersionChooseFormRequest += OnVersionChooseFormRequest;
                environment.CloudHaspActivateFormRequest += OnCloudHaspActivateFormRequest;
                // Send is synchronous: the handler runs on the UI thread and the raising thread
                // waits until the dialog closes, so the edited data is ready as soon as the event
                // returns.
                environment.FirstTimeRunFormRequest += args => UiSystem.Context.Send(new SendOrPostCallback(v => OnFirstTimeRunFormRequest(args)), null);
                environment.ShowExceptionRequest += ex => UiSystem.Context.Send(new SendOrPostCallback(v => UiExceptionBox.Show(ex)), null);

                // With null args a fixed button string is passed and the result is discarded. With
                // args, their SearchText is passed instead and Cancel is set from the result: 1
                // gives Cancel = false, any other value (for example 2) gives Cancel = true.
                environment.ShowWarningRequest += (text, caption, icon, args) => UiSystem.Context.Send(new SendOrPostCallback(v =>
                {
                    var result = UiWarnBox.Show(text, args != null ? args.SearchText : "\\?\\!&Ok", caption, icon);
                    if (args != null) args.Cancel = !(result == 1);
                }), null);

                // Follows the same pattern as the warning handler, but renders markup text through
                // MuitineMarkupWarning.
                environment.ShowMarkupRequest += (markupText, caption, icon, args) =>
                UiSystem.Context.Send(new SendOrPostCallback(v =>
                {
                    var result = MuitineMarkupWarning.Show(markupText, args != null ? args.SearchText : "\\?\\!&Ok", caption, icon);
                    if (args != null) args.Cancel = !(result == 1);

                }), null);

                // Runs on the UI thread; the null-conditional makes this a no-op while no main
                // form exists.
                environment.ShowInfoLineRequest += (type, text, behaviour, action, color, backColor, font) =>
                    UiSystem.Context.Send(new SendOrPostCallback(v =>
                    {
                        UiSystem.MainForm?.ShowInfoLine(type, text, behaviour, action, color, backColor, font);
                    }), null);

                // Post is asynchronous, so the raising code continues without waiting for the main
                // form to close. PerformHardClose is assigned before posting, so it is already set
                // when UiClose runs.
                environment.CloseUiRequest += hardClose =>
                {
                    UiSystem.PerformHardClose = hardClose;
                    UiSystem.Context.Post(new SendOrPostCallback(v => UiSystem.MainForm.UiClose()), null);
                };

                // Unlike the other handlers, this one is not marshalled; it runs on whichever
                // thread raises the request.
                environment.GetOpenedDocumentsRequest += (args) => args.SourceObject = MuitineDocumentCollectionUiModelForm.GetDataSources();
            }
        }

        /// <summary>
        /// Shows the first-run form over the LicenceInfo from args. A result of 2 ends here. Any
        /// other result runs a PostInstallTasksRunner in AfterVersionPick mode inside a data task
        /// form, built from the environment stored on that LicenceInfo. args.Cancel is not touched.
        /// </summary>
        public void OnFirstTimeRunFormRequest(Klevas.Core.Controls.DataSourceEventArgs args)
        {
            LicenceInfo editableData = args.DataSource as LicenceInfo;
            var result = UiSystem.ShowDialog(() =>
            {
                var form = new MuitineFirstTimeRunUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, editableData);
                return form.GetControl() as Klevas.Core.Controls.IUiForm;
            });


            // Throughout this class a dialog result of 2 is treated as cancellation.
            if (result == 2) return;

            // Selected version must be applied
            var installRunner = new PostInstallTasksRunner(editableData.EnvironmentCore as MuitineEnvironment);
            installRunner.Mode = PostInstallTaskMode.AfterVersionPick;
            var task = new Klevas.Core.Controls.DataTaskEventArgs(Lang.GetString("PreparingEnvironment"), installRunner);
            UiSystem.RunDataTaskForm(task);

        }

        /// <summary>
        /// Shows the version picker, then, for Company and CompanyCloud licences only, the server
        /// address form over the same LicenceInfo. If either dialog returns 2, Cancel is set and
        /// the method stops. Any other results end with Cancel = false. Other licence types see
        /// only the first dialog.
        /// </summary>
        private void OnVersionChooseFormRequest(Klevas.Core.Controls.DataSourceEventArgs args)
        {
            LicenceInfo editableData = args.DataSource as LicenceInfo;

            var result = UiSystem.ShowDialog(() =>
            {
                var form = new VersionPickerUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, editableData);
                return form.GetControl() as Klevas.Core.Controls.IUiForm;
            });


            if (result == 2)
            {
                args.Cancel = true;
                return;
            }

            // Must be server address form
            if (editableData.Type == LicenceTypes.Company || editableData.Type == LicenceTypes.CompanyCloud)
            {
                var result2 = UiSystem.ShowDialog(() =>
                {
                    var form = new MuitineServerAddressUiModelForm();
                    form.Initialize(UiSystem.Instance.Factory, editableData);
                    return form.GetControl() as Klevas.Core.Controls.IUiForm;
                });

                if (result2 == 2)
                {
                    args.Cancel = true;
                    return;
                }
            }

            args.Cancel = false;
            return;
        }

        /// <summary>
        /// Only a result of exactly 2 cancels activation; every other result lets the caller
        /// continue.
        /// </summary>
        private void OnCloudHaspActivateFormRequest(Klevas.Core.Controls.DataSourceEventArgs args)
        {
            var editableData = args.DataSource as CloudHaspActivationData;

            var result = UiSystem.ShowDialog(() =>
            {
                var form = new CloudHaspActivationUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, editableData);
                return form.GetControl() as Klevas.Core.Controls.IUiForm;
            });


            if (result == 2)
            {
                args.Cancel = true;
            }
            else
                args.Cancel = false;
        }

        /// <summary>
        /// Fills connection data by trying these sources in order: a default connection string, a
        /// one-shot logonpar.ini user, a first-run default user, the configured default user, and
        /// finally the login form. Each source that succeeds sets Cancel = false and returns, so
        /// later sources are not tried.
        /// </summary>
        private void OnUserConnectionRequest(MuitineEnvironment environment, System.ComponentModel.CancelEventArgs args)
        {
            // The Windows 7 warning is shown before any connection data is chosen, and never in
            // authorized-trader mode.
            if (OsInfo.ShortName.Equals("W7") && !environment.IsAuthorizedTraderMode) ShowWindows7Warning(environment);

            // ALTERNATIVE LOGONS THROUGH INI MODE
            var licInfo = environment?.LicenceManager?.LicenceInfo;

            if (!String.IsNullOrWhiteSpace(this.DefaultConnectionString))
            {
                // The connection string is accepted without calling IsConnectionValid; the driver
                // is forced to MySQL, and a default user, if given, gets an automatic password
                // instead of DefaultApplicationPassword.
                var connection = new MuitineConnectionData(this.DefaultConnectionString);
                environment.ConnectionData.FillFrom(connection);
                environment.ConnectionData.ConnectionType = DatabaseDriverType.Mysql;

                if (!String.IsNullOrWhiteSpace(this.DefaultApplicationUser))
                {
                    environment.ConnectionData.ApplicationUser = this.DefaultApplicationUser;
                    environment.ConnectionData.SetAutoPassword();
                }

                if (!String.IsNullOrWhiteSpace(this.DefaultLanguage)) environment.ConnectionParameters.Language = this.DefaultLanguage;

                args.Cancel = false;
                return;
            }

            // All other times


            string path = Path.Combine(environment.WorkDirectory, "logonpar.ini");
            // The whole file content, without trimming, becomes both the application user and the
            // saved user. The file is deleted before validation, so it is used only once; if the
            // connection is invalid, flow continues with that user already filled in.
            if (File.Exists(path))
            {
                var defaultUser = File.ReadAllText(path);
                environment.ConnectionData.ApplicationUser = defaultUser;
                environment.ConnectionData.SavedUser = defaultUser;
                environment.ConnectionData.SetAutoPassword();
                File.Delete(path);

                if (this.IsConnectionValid(environment.ConnectionData))
                {
                    args.Cancel = false;
                    return;
                }
            }

            // On a first run, the runner defaults are replaced by the licence's first-time user
            // and an empty password. If FirstTimeOptions is null the user becomes null, so the
            // next block is skipped.
            if (licInfo?.IsFirstTime ?? false)
            {
                DefaultApplicationUser = licInfo?.FirstTimeOptions?.DefaultApplicationUser;
                DefaultApplicationPassword = "";
            }

            if (!String.IsNullOrWhiteSpace(this.DefaultApplicationUser))
            {
                environment.ConnectionData.ApplicationUser = this.DefaultApplicationUser;
                // An empty default password leaves any ApplicationPassword already present
                // untouched.
                if (!string.IsNullOrWhiteSpace(this.DefaultApplicationPassword)) environment.ConnectionData.ApplicationPassword = this.DefaultApplicationPassword;

                if (this.IsConnectionValid(environment.ConnectionData))
                {
                    args.Cancel = false;
                    return;
                }

                // After a failed validation, the default user is kept as SavedUser before the
                // login form opens.
                environment.ConnectionData.SavedUser = environment.ConnectionData.ApplicationUser;

            }

            ShowConnectionDataForm(environment, args, () => new ApplicationLoginUiModelForm());
        }

        /// <summary>
        /// Shows a fixed markup warning with a localized caption through the environment, passing
        /// non-null event args.
        /// </summary>
        void ShowWindows7Warning(MuitineEnvironment environment)
        {
            environment.ShowMarkup("# Įspėjimas\r\n" +
                "<br><br><br>\r\n" +
                "<center>Jūs naudojate Windows 7 operacinę sistemą, kuri gamintojo nebepalaikoma.\r\n" +
                "Todėl programos funkcijos gali veikti nekorektiškai arba išvis neveikti.\r\n" +
                "Prašome atnaujinti operacinę sistemą į naujesnę.</center>",
                Lang.GetString("Ispejimas"), Klevas.Core.Controls.UiMessageBoxIcon.Warning,
                new Klevas.Core.Controls.DataSourceEventArgs(null, default(Rectangle)));

        }

        /// <summary>
        /// BeginEdit, followed by CommitEdit or CancelEdit, brackets the dialog, and the form edits
        /// the BindableComponent. Only a result of exactly 1 commits and sets Cancel = false; any
        /// other result discards the edits and sets Cancel = true. The factory delegate lets
        /// callers choose the login form type.
        /// </summary>
        private void ShowConnectionDataForm(MuitineEnvironment environment, System.ComponentModel.CancelEventArgs args, Func<ApplicationLoginUiModelForm> formCreateFunction)
        {
            environment.ConnectionData.BeginEdit();
            var editableData = (MuitineConnectionData)environment.ConnectionData.BindableComponent;
            var result = UiSystem.ShowDialog(() =>
            {
                var form = formCreateFunction.Invoke();
                form.Initialize(UiSystem.Instance.Factory, editableData);
                return form.GetControl() as Klevas.Core.Controls.IUiForm;
            });

            if (result == 1)
            {
                environment.ConnectionData.CommitEdit();
                args.Cancel = false;
            }
            else
            {
                environment.ConnectionData.CancelEdit();
                args.Cancel = true;
            }
        }

        /// <summary>
        /// The default user and password are copied onto the connection data for any environment
        /// type, while the UI system itself is only initialized for a MuitineEnvironment.
        /// </summary>
        protected override void ConfigureUiSystem(ApplicationEnvironmentCore coreEnvironment)
        {
            coreEnvironment.MustCloseMdiChildOnEscape = false;

            coreEnvironment.ConnectionData.ApplicationUser = this.DefaultApplicationUser;
            coreEnvironment.ConnectionData.ApplicationPassword = this.DefaultApplicationPassword;


            MuitineEnvironment environment = coreEnvironment as MuitineEnvironment;
            if (environment != null)
            {
                var app = environment.Application;
                app.InitializeUiSystem(base.Factory, new ModelCommandsFactory(environment.Modules), false, true);
            }
        }

        public override bool IsAdministrationMode(ApplicationEnvironmentCore environment)
        {
            return (environment as MuitineEnvironment).IsAdministrationMode;
        }

        protected override ApplicationEnvironmentCore GetApplicationEnvironment()
        {
            return new MuitineEnvironment();
        }

        protected override Klevas.Core.Controls.UiModelMdiForm GetApplicationMainForm()
        {
            return new MuitineApplicationMainForm();

        }

        protected override Klevas.Core.Controls.UiModelForm GetApplicationAdministrationForm()
        {
            return new MuitineApplicationAdministrationForm();
        }

        protected override SplashScreenHelperCore GetSplashScreenHelper()
        {
            return new SplashScreenHelper(Factory);
        }

        /// <summary>
        /// Raised first in OnMainFormShown, before active modules are notified.
        /// </summary>
        public event EventHandler MainFormShown;
        /// <summary>
        /// Raised last in OnMainFormShown, after the communicator or current documents have
        /// started; RunApplicationUpdater subscribes here to open the what's-new form.
        /// </summary>
        public event EventHandler AfterMainFormShown;

        protected override void OnMainFormShown()
        {
            MainFormShown?.Invoke(UiSystem.MainForm, new EventArgs());

            // Only active modules are notified, and only those whose factory is a
            // ModelCommandsFactoryCore; the null-conditional skips the rest.
            foreach (var module in MuitineApplication.Environment.Modules.List.Where(item => item.IsActive))
            {
                var factory = module.Factory as ModelCommandsFactoryCore;
                factory?.AfterMainFormShown();
            }

            // Authorized-trader mode gets the Fox communicator instead of archives, current
            // documents and their timer.
            if (MuitineApplication.Environment.IsAuthorizedTraderMode)
            {
                StartEmvToFoxCommunicator();
            }
            else
            {
                RunCurrentDocuments();
            }
            AfterMainFormShown?.Invoke(UiSystem.MainForm, new EventArgs());
        }

        /// <summary>
        /// Makes the shutdown archive run and the document close-and-clear happen once, whether
        /// OnMainFormClosing or OnMainFormChildClosing is reached first.
        /// </summary>
        bool isArchivesSaved = false;
        protected override void OnMainFormClosing(System.ComponentModel.CancelEventArgs args)
        {
            if (!isArchivesSaved)
            {
                ArchiveLauncher.Run(ArchiveLauncherMode.Shutdown, ArchiveKind.None);
                CurrentMuitineDocumentsManagerExtensions.Run(Core.Document.CurrentMuitineDocumentsManagerMode.CloseAndClear, null);
                isArchivesSaved = true;
            }

            base.OnMainFormClosing(args);
            // If the base class cancels the close, the collected document heads are dropped; the
            // flag above stays true, so the archive step is not repeated on the next attempt.
            if (args.Cancel)
                openedDataSources = null;
        }

        /// <summary>
        /// Null until a child form closes. It is filled with heads from closing document collection
        /// forms, passed to the Close step in OnApplicationClose, and then reset.
        /// </summary>
        private List<MuitineDocumentHead> openedDataSources = null;

        protected override void OnMainFormChildClosing(Klevas.Core.Controls.IUiForm form, System.ComponentModel.CancelEventArgs args)
        {
            base.OnMainFormChildClosing(form, args);

            // Also it is not correct place
            if (!isArchivesSaved)
            {
                ArchiveLauncher.Run(ArchiveLauncherMode.Shutdown, ArchiveKind.None);
                CurrentMuitineDocumentsManagerExtensions.Run(Core.Document.CurrentMuitineDocumentsManagerMode.CloseAndClear, null);
                isArchivesSaved = true;
            }

            // The list is created even when the closing form is not a document collection form, so
            // OnApplicationClose passes an empty list rather than null once any child has closed.
            if (openedDataSources == null) openedDataSources = new List<MuitineDocumentHead>();

            MuitineDocumentCollectionUiModelForm docForm = form?.Model as MuitineDocumentCollectionUiModelForm;
            if (docForm == null) return;

            var dataSources = docForm?.UiDispatcher?.GetDataSources();
            if (dataSources == null) return;

            openedDataSources.AddRange(dataSources);
        }

        /// <summary>
        /// Startup archive, then the current-documents manager is initialized, then the timer is
        /// created from the cancellation token. A null LoggerFactory gives the timer a null logger,
        /// and a null timer is simply not started.
        /// </summary>
        private void RunCurrentDocuments()
        {
            ArchiveLauncher.Run(ArchiveLauncherMode.Startup, ArchiveKind.None);
            CurrentMuitineDocumentsManagerExtensions.Run(Core.Document.CurrentMuitineDocumentsManagerMode.Initialize, null);

            currentDocumentsTimer = applicationCancelationTokenSource.Token.GetTimer(LoggerFactory?.CreateLogger<CurrentMuitineDocumentsManagerTimer>());
            currentDocumentsTimer?.Start();
        }

        CurrentMuitineDocumentsManagerTimer currentDocumentsTimer = null;

        /// <summary>
        /// Shutdown order: base close, stop EMV automatic updates, stop the timer, close current
        /// documents with the collected heads (not in authorized-trader mode), cold-close all tabs
        /// when the core module asks for it, clear the list, disconnect Fox, and empty the
        /// temporary documents directory.
        /// </summary>
        protected override void OnApplicationClose()
        {
            base.OnApplicationClose();
            if (MuitineApplication.Environment.EmvModule != null) MuitineApplication.Environment.EmvModule.StopAutomaticUpdate(true);

            currentDocumentsTimer?.Stop();

            if (!MuitineApplication.Environment.IsAuthorizedTraderMode)
                CurrentMuitineDocumentsManagerExtensions.Run(Core.Document.CurrentMuitineDocumentsManagerMode.Close, openedDataSources);

            if (MuitineApplication.Environment.CoreModule.OnStartupCloseTabs)
                CurrentMuitineDocumentsManagerExtensions.Run(Core.Document.CurrentMuitineDocumentsManagerMode.CloseColdAll, null, null);

            openedDataSources = null;
            if (foxCommunicator != null) foxCommunicator.Disconnect();

            TemporaryFilesOpener.ClearTemporaryDocumentsDirectory();

        }

        EmvToFoxCommunicator foxCommunicator = null;


        /// <summary>
        /// When EMV is not activated, the signature is set and the authorized-trader list opens,
        /// and no communicator is created. Otherwise the communicator is created and a data-change
        /// handler sends a refresh command on a new task. That only happens for TraderLog changes
        /// whose identity object is an EmvSystemCommunicatorResult with LastUpdatedBd set.
        /// </summary>
        private void StartEmvToFoxCommunicator()
        {

            if (!MuitineApplication.Environment.EmvModule.IsEmvActivated)
            {

                MuitineApplication.Environment.Signature = "e";
                EmvSystemCommunicatorUiExtensions.RunAuthTraderList(false);

                return;
            }

            foxCommunicator = new EmvToFoxCommunicator();
            foxCommunicator.AttachUiEvents();

            MuitineApplication.Environment.DataChangeRegistrator.DataChanged += args =>
            {
                if (args.Type != typeof(Fendezo.Muitine.Mdas.Messages.TraderLog)) return;
                var message = args.IdentityObject as EmvSystemCommunicatorResult;

                if (message == null) return;
                if (message.LastUpdatedBd == null) return;

                UiSystem.StartNew(() => foxCommunicator.SendCommand($"m.oBddok.DokRefresh", true, true));


            };
        }

        protected ILoggerFactory LoggerFactory { get; private set; }

        /// <summary>
        /// If no ILoggerFactory is registered, LoggerFactory stays null and RunCurrentDocuments
        /// passes a null logger to the timer.
        /// </summary>
        protected override void OnStartBeforeMainFormShow()
        {
            LoggerFactory = FendezoApplication.Services.GetService(typeof(ILoggerFactory)) as ILoggerFactory;
        }

        public string Signature { get; set; }

        public EmvToFoxCommunicator FoxCommunicator { get => foxCommunicator; }

        /// <summary>
        /// Handles unhandled exceptions the same way as thread exceptions. A non-Exception object
        /// is logged as critical along with IsTerminating. Any failure while logging or showing is
        /// swallowed.
        /// </summary>
        protected override void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception exception = e.ExceptionObject as Exception;
                if (exception != null) AppLog.LogException(exception);
                else AppLog.LogCritical($"Fatal error no exception {e.IsTerminating}");
                if (e.ExceptionObject is ObjectDisposedException) return;
                if (UiSystem.IsInitialized) UiExceptionBox.Show((Exception)e.ExceptionObject);
            }
            catch (Exception) { }
        }


        public bool IsMdasSendMode { get; set; }


        public override string LogFilePattern { get => "muitinelog-.log"; }

        bool isAuthorizedTraderMode = false;
        /// <summary>
        /// The comparison trims and upper-cases the input, so case and surrounding whitespace are
        /// ignored. A match turns on the mode, stores the admin flag, turns off the splash screen
        /// and returns true. A non-match changes nothing and returns false.
        /// </summary>
        public bool SetAuthorizedTraderMode(string checkSum, bool isAdmin = false)
        {
            if (!String.IsNullOrEmpty(checkSum) && checkSum.Trim().ToUpper() == "5QAN")
            {
                isAuthorizedTraderMode = true;
                isAuthorizedTraderAdministrator = isAdmin;
                ShowSplashScreen = false;
                return true;
            }
            else return false;
        }

        bool ignorePasswordMode = false;
        /// <summary>
        /// Uses the same trimmed, case-insensitive comparison as SetAuthorizedTraderMode, but gives
        /// no result; a non-match leaves the mode off.
        /// </summary>
        public void SetWithoutPasswordMode(string checkSum)
        {
            if (!String.IsNullOrEmpty(checkSum) && checkSum.Trim().ToUpper() == "5CAN")
            {
                ignorePasswordMode = true;
            }
        }

        /// <summary>
        /// Starts as true and only changes through SetAuthorizedTraderMode, whose isAdmin parameter
        /// defaults to false.
        /// </summary>
        bool isAuthorizedTraderAdministrator = true;

        /// <summary>
        /// Environment, main application and authentication services are singletons. The rest are
        /// transient, so each resolution builds a new instance; for example, every HttpClient
        /// request yields a new ProxyHttpClient.
        /// </summary>
        protected override void ConfigureDependencies(ServiceCollection services)
        {
            services.AddSingleton(typeof(IEnvironmentService), typeof(MuitineEnvironmentService));
            services.AddTransient(typeof(HttpClient), typeof(Fendezo.Framework.Core.Utilities.ProxyHttpClient));
            services.AddTransient(typeof(Fendezo.Muitine.Core.Application.Update.IApplicationUpdater), typeof(Application.Update.ApplicationUpdater));
            services.AddTransient(typeof(Fendezo.Muitine.Core.Application.Update.IUpdateDownloaderFactory), typeof(Application.Update.UpdateDownloaderFactory));
            services.AddTransient(typeof(Fendezo.Muitine.Core.Application.Update.IUpdateRunner), typeof(Application.Update.ClientUpdateRunner));

            services.AddSingleton(typeof(Server.Core.Application.IMainApplicationService), typeof(MuitineMainApplicationService));
            services.AddSingleton(typeof(IAuthenticationService), typeof(MuitineServerClient));
            services.AddTransient(typeof(IHaspClient), typeof(HaspClient));
            services.AddTransient(typeof(IExternalOrderApiClientFactory), typeof(ExternalOrderApiClientFactory));
            services.AddTransient(typeof(IExternalOrderOperations), typeof(ExternalOrderOperations));
            services.AddTransient<IMdasStatisticsRegistrator, IMdasMuitineStatisticsRegistrator>();
            services.AddTransient(typeof(IDtarExternalImportApi), typeof(DhlDtarExternalImportApi));
            services.AddTransient<IILICService, Application.Server.CloudHasp.ILICServiceClient>();
            services.AddTransient<ILICAppSettings, Application.ServiceImplementations.ILICAppSettingsService>();

            services.AddTransient<ISvsClientFactory, SvsClientFactory>();

            ExternalConfigureDependencies?.Invoke(services);
        }

        /// <summary>
        /// Hooks the what's-new capture and display, runs a fresh install if needed, then runs an
        /// Update pass. Depending on the result, it runs post-install updates or, failing that, the
        /// installation, plus a classification update, but only when the licence is not expired. A
        /// WebException wrapped in an AggregateException goes to RegisterException, and the result
        /// is read even after such an error. Other failures are shown in an exception box, and
        /// startup continues.
        /// </summary>
        private void RunApplicationUpdater(MuitineEnvironment environment)
        {
            try
            {

                var updater = FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();
                updater.PreviewWhatsNewFormRequest += (sender, e) =>
                {
                    whatsNewView = e.SourceObject as string;
                };

                AfterMainFormShown += (sender, e) =>
                {
                    if (!String.IsNullOrEmpty(whatsNewView))
                        UiSystem.ShowForm(() =>
                        {
                            var form = new WhatsNewUiModelForm(whatsNewView);
                            form.Initialize(UiSystem.Instance.Factory);
                            return form.GetControl() as Klevas.Core.Controls.IUiForm;
                        });
                };

                if (updater.IsFreshInstall) RunUpdatesFirstTime(environment, updater);

                ApplicationUpdaterResult result;
                try
                {
                    updater.Mode = ApplicationUpdaterMode.Update;
                    updater.Run();
                }
                catch (AggregateException ex)
                {
                    if (ex.InnerException is WebException)
                    {
                        // If automatic update is not forbidden, this throws a wrapped exception
                        // that the outer catch (Exception) reports in an exception box.
                        RegisterException(environment, ex.InnerException);
                    }
                    else throw;
                }
                result = updater.Result;

                if (MuitineApplication.Environment.LicenceManager.LicenceCheckResult != LicenceCheckResult.Expired)
                {
                    // Post-install updates take precedence: because of the else, installation is
                    // only considered when MustRunUpdates is not set.
                    if (result.HasFlag(ApplicationUpdaterResult.MustRunUpdates)) RunUpdatesAfterInstall(environment, updater);
                    else if (result.HasFlag(ApplicationUpdaterResult.MustRunInstallation) && !IgnoreUpdate) RunUpdatesInstall(environment, updater);

                    if (result.HasFlag(ApplicationUpdaterResult.ClassificationUpdated)) RunClassificationUpdate(environment, updater);

                }

                if (updater.HasFendezoNewVersion)
                    environment.FendezoVersion = updater.FendezoVersion;
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation comes from RunUpdatesInstall when the application must close. When
                // RegisterException rethrows here, the exception leaves this method, because an
                // exception thrown inside a catch block is not caught by its sibling catch
                // clauses.
                RegisterException(environment, ex);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(new Framework.Core.InvalidResponseFendezoException(Lang.GetString("UnableToCheckUpdates") + " (" + ex.Message + ")"));
            }
        }

        /// <summary>
        /// When the licence forbids automatic update, the error is stored on the environment
        /// instead of being thrown. Otherwise cancellation is rethrown as it is, and any other
        /// exception is wrapped with the localized message and the original as inner exception.
        /// </summary>
        private void RegisterException(MuitineEnvironment environment, Exception ex)
        {
            if (environment.LicenceManager.ForbidAutomaticUpdate)
                environment.UpdatesException = new Framework.Core.InvalidResponseFendezoException(Lang.GetString("UnableToCheckUpdates") + " (" + ex.Message + ")", ex);
            else if (ex is OperationCanceledException) throw ex;
            else throw new Framework.Core.InvalidResponseFendezoException(Lang.GetString("UnableToCheckUpdates") + " (" + ex.Message + ")", ex);

        }

        /// <summary>
        /// Runs the updater in FreshInstall mode inside a data task form that cannot be cancelled.
        /// Its two handlers add the post-install and warehouse runners, and the per-user runner.
        /// Afterwards RunApplicationUpdater switches the same updater to Update mode.
        /// </summary>
        private void RunUpdatesFirstTime(MuitineEnvironment environment, IApplicationUpdater updater)
        {
            updater.Mode = ApplicationUpdaterMode.FreshInstall;
            updater.AfterUpdateRunnersRequest += (sender, e) =>
            {
                PrepareUpdateRunners(environment, e);
            };

            updater.AfterUserUpdateRunnersRequest += (sender, e) =>
            {
                AddUpdateRunners(e, new List<SimpleDataTaskRunner> { new Muitine.Core.Application.Registration.UserRunAfterUpdatesRunner(environment) });
            };

            var args = new Klevas.Core.Controls.DataTaskEventArgs(Lang.GetString("VykdomiPakeitimai"), updater as Klevas.Core.Application.SimpleDataTaskRunner);
            args.ForbidCancel = true;
            UiSystem.RunDataTaskForm(args);
        }

        /// <summary>
        /// Unlike the other update steps, this runs the updater directly, showing only an action
        /// message. NewClassificationVersion becomes null when the updater has no DataInfo.
        /// </summary>
        private void RunClassificationUpdate(MuitineEnvironment environment, IApplicationUpdater updater)
        {
            updater.Mode = ApplicationUpdaterMode.ClassificationUpdate;

            environment.SendActionMessage(Lang.GetString("AtnaujinamiKlasifikatoriai"));
            updater.Run();

            environment.NewClassificationVersion = updater?.DataInfo?.Version;
        }

        /// <summary>
        /// Does nothing when the licence forbids automatic update. When the updater reports that
        /// the application must close, an OperationCanceledException carries that back to
        /// RunApplicationUpdater.
        /// </summary>
        private void RunUpdatesInstall(MuitineEnvironment environment, IApplicationUpdater updater)
        {
            if (environment.LicenceManager.ForbidAutomaticUpdate) return;
            updater.Mode = ApplicationUpdaterMode.Installation;

            var args = new Klevas.Core.Controls.DataTaskEventArgs(Lang.GetString("VykdomiPakeitimai"), updater as Klevas.Core.Application.SimpleDataTaskRunner);
            args.ForbidCancel = true;
            UiSystem.RunDataTaskForm(args);

            if (updater.MustCloseApplication) throw new OperationCanceledException();
        }

        /// <summary>
        /// Subscribes the same runner handlers as the fresh install and calls
        /// InitializeWhatsNew(true) before running the updater in a data task form that cannot be
        /// cancelled.
        /// </summary>
        private void RunUpdatesAfterInstall(MuitineEnvironment environment, IApplicationUpdater updater)
        {
            updater.Mode = ApplicationUpdaterMode.UpdatesAfterInstall;

            updater.AfterUpdateRunnersRequest += (sender, e) =>
            {
                PrepareUpdateRunners(environment, e);
            };

            updater.AfterUserUpdateRunnersRequest += (sender, e) =>
            {
                AddUpdateRunners(e, new List<SimpleDataTaskRunner> { new Muitine.Core.Application.Registration.UserRunAfterUpdatesRunner(environment) });
            };

            updater.InitializeWhatsNew(true);

            var args = new Klevas.Core.Controls.DataTaskEventArgs(Lang.GetString("VykdomiPakeitimai"), updater as Klevas.Core.Application.SimpleDataTaskRunner);
            args.ForbidCancel = true;
            UiSystem.RunDataTaskForm(args);
        }

        /// <summary>
        /// Collects the runners to run after updates: a PostInstallTasksRunner in AfterFirstConnect
        /// mode on a first run, and a warehouse data converter in MustUpdate mode. The converter is
        /// added only when the version is not VFP, the warehouse module is active and the converter
        /// is not disabled on startup.
        /// </summary>
        private static void PrepareUpdateRunners(MuitineEnvironment environment, Fendezo.Framework.Core.Application.ObjectEventArgs e)
        {
            var runners = new List<SimpleDataTaskRunner>();
            if (environment?.LicenceManager?.LicenceInfo?.IsFirstTime == true) runners.Add(new PostInstallTasksRunner(environment) { Mode = PostInstallTaskMode.AfterFirstConnect });

            if (!MuitineApplication.Environment.IsVfpVersion && MuitineApplication.Environment.WarehouseModule.IsActive && !MsWarehousesDataConverter.DisableOnStartup)
            {
                var converter = new MsWarehousesDataConverter(MuitineApplication.Environment)
                {
                    Mode = Framework.Core.Application.DataDispatcher.ModuleDataDispatcherMode.MustUpdate
                };
                runners.Add(converter);
            }

            AddUpdateRunners(e, runners);
        }

        /// <summary>
        /// Several handlers can share one event args object, so the first call stores its list as
        /// SourceObject and later calls append to it. For example, a stored list of two runners
        /// plus the one-item per-user list becomes three runners.
        /// </summary>
        private static void AddUpdateRunners(ObjectEventArgs e, List<SimpleDataTaskRunner> runners)
        {
            if (e.SourceObject == null) e.SourceObject = runners;
            else
            {
                var l = e.SourceObject as List<SimpleDataTaskRunner>;
                l.AddRange(runners);
            }
        }
    }
}
