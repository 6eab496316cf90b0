using Alranix.Muitine.Core.Application;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Orm;
using Fendezo.Framework.Core.Utilities;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Login;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Core.Security;
using muitine.server.Shared.Core.Utilities;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// Environment of the Muitine programs: licence, modules, folders and the requests the
    /// runner answers with dialogs.
    /// </summary>
    public class MuitineEnvironment : ApplicationEnvironmentCore
    {
        public MuitineEnvironment()
        {
            LicenceManager = new LicenceManager(this);
        }

        /// <summary>
        /// Raised before connecting so that the user can give the connection data. Cancel stops
        /// the start.
        /// </summary>
        public event Action<MuitineEnvironment, CancelEventArgs> UserConnectionRequest;

        /// <summary>
        /// Raised on the first run to pick the licence version; DataSource is the LicenceInfo.
        /// Cancel (the default) stops the start.
        /// </summary>
        public event Action<DataSourceEventArgs> VersionChooseFormRequest;

        /// <summary>
        /// Raised when a cloud licence must be activated; DataSource is the
        /// CloudHaspActivationData. Cancel (the default) stops the activation.
        /// </summary>
        public event Action<DataSourceEventArgs> CloudHaspActivateFormRequest;

        /// <summary>
        /// Raised after the version is picked on the first run; DataSource is the LicenceInfo.
        /// </summary>
        public event Action<DataSourceEventArgs> FirstTimeRunFormRequest;

        /// <summary>
        /// Asks the user interface for the documents open in it; the handler puts them into
        /// SourceObject.
        /// </summary>
        public event Action<ObjectEventArgs> GetOpenedDocumentsRequest;

        /// <summary>
        /// Asks the user interface to show an exception.
        /// </summary>
        public event Action<Exception> ShowExceptionRequest;

        /// <summary>
        /// Asks the user interface for a warning box: text, caption, icon and, in args, the
        /// buttons (SearchText); Cancel is set unless the first button was chosen.
        /// </summary>
        public event Action<string, string, UiMessageBoxIcon, DataSourceEventArgs> ShowWarningRequest;

        /// <summary>
        /// As ShowWarningRequest, with the text in markup.
        /// </summary>
        public event Action<string, string, UiMessageBoxIcon, DataSourceEventArgs> ShowMarkupRequest;

        /// <summary>
        /// Asks the main form to show a line of information.
        /// </summary>
        public event Action<InfoLineType, string, InfoLineBehaviour, Action, Color?, Color?, Font> ShowInfoLineRequest;

        /// <summary>
        /// Asks the user interface to close; true closes at once.
        /// </summary>
        public event Action<bool> CloseUiRequest;

        /// <summary>
        /// A message about what the program is doing now.
        /// </summary>
        public event Action<string> ActionMessageSended;

        public LicenceManager LicenceManager { get; private set; }

        public UserManager UserManager { get; set; }

        public string ApplicationId { get; set; } = "";

        public string Signature { get; set; }

        public bool IsAuthorizedTraderMode { get; set; }

        public bool IsAuthorizedTraderUserAdministrator { get; set; }

        public bool IgnorePasswordMode { get; set; }

        public bool IsMdasSendMode { get; set; }

        /// <summary>
        /// The IMDAS updater runs beside a Muitine server and talks to it at MuitineServerAddress.
        /// </summary>
        public bool IsIMDASLanMode { get; set; }

        public string MuitineServerAddress { get; set; }

        public AppSettings AppSettings { get; set; }

        /// <summary>
        /// True when the program runs beside the old Visual FoxPro Muitine.
        /// </summary>
        public bool IsVfpVersion { get; set; }

        /// <summary>
        /// Update check failure kept to be shown in the main form's info line.
        /// </summary>
        public Exception UpdatesException { get; set; }

        /// <summary>
        /// Newest program version found by the updater.
        /// </summary>
        public Version FendezoVersion { get; set; }

        public bool HasFendezoNewVersion => FendezoVersion != null && Version != null && FendezoVersion > Version;

        /// <summary>
        /// Classification version installed on this start, null when none was.
        /// </summary>
        public Version NewClassificationVersion { get; set; }

        /// <summary>
        /// True when the user logged in to administer the program only (administrator user with
        /// the administration form instead of the main form).
        /// </summary>
        public bool IsAdministrationMode { get; set; }

        /// <summary>
        /// Version of the installed classification, kept in SYSTEM\classification.version; null
        /// before the first classification update.
        /// </summary>
        public Version ClassificationVersion
        {
            get
            {
                var path = Path.Combine(SystemDirectory, "classification.version");
                if (!File.Exists(path)) return null;
                return Version.TryParse(File.ReadAllText(path).Trim(), out Version version) ? version : null;
            }
            set
            {
                CheckDirectory(SystemDirectory);
                File.WriteAllText(Path.Combine(SystemDirectory, "classification.version"), value?.ToString() ?? "");
            }
        }

        public MuitineTestDataTree TestDataTree { get; private set; }

        public string DownloadDirectory => Path.Combine(SystemDirectory, "DOWNLOAD");

        public string SystemReportsDirectory => Path.Combine(SystemDirectory, "reports");

        public string UserReportsDirectory => Path.Combine(UserDirectory, "reports");

        public string QuerySettingsDirectory => Path.Combine(UserDirectory, "query");

        public string ArchiveDirectory => Path.Combine(UserDirectory, "archive");

        public string PrintDirectory
        {
            get
            {
                var folder = CustomsModule?.DefaultPrintFolder?.Value;
                return string.IsNullOrWhiteSpace(folder) ? Path.Combine(UserDirectory, "print") : folder;
            }
        }

        public Fendezo.Muitine.Core.Module.CoreModule CoreModule => Modules?.CoreModule;
        public Fendezo.Muitine.Core.Module.BasicModule BasicModule => Modules?.BasicModule;
        public Fendezo.Muitine.Customs.Module.CustomsModule CustomsModule => Modules?.CustomsModule;
        public Fendezo.Muitine.Emv.EmvModule EmvModule => Modules?.EmvModule;
        public Fendezo.Muitine.Emv.MdasModule MdasModule => Modules?.MdasModule;
        public Fendezo.Muitine.IMdas.Module.IMdasModule IMdasModule => Modules?.IMdasModule;
        public Fendezo.Muitine.ExternalOrder.ExternalOrderModule ExternalOrderModule => Modules?.ExternalOrderModule;
        public Fendezo.Muitine.SVS.SVSModule SVSModule => Modules?.SVSModule;
        public Fendezo.Muitine.Dtar.DtarModule DtarModule => Modules?.DtarModule;
        public Fendezo.Muitine.Warehouse.WarehouseModule WarehouseModule => Modules?.WarehouseModule;
        public Fendezo.Muitine.Cle.Module.CleModule CleModule => Modules?.CleModule;
        public Fendezo.Muitine.TraderRegister.TraderModule TraderModule => Modules?.TraderModule;

        public MuitineModulesController Modules { get; private set; }

        public string SystemDirectory => Path.Combine(HomeDirectory, "SYSTEM");

        public Version Version => typeof(MuitineEnvironment).Assembly.GetName().Version;

        public bool IsAdministrator => UserManager?.IsAdministrator ?? false;

        /// <summary>
        /// Sets the folders and makes the modules; from here on this is the environment of the
        /// running program.
        /// </summary>
        public override void Initialize(ConnectionData connectionData, KlevasApplicationMode mode, string homeDirectory, string userDirectory, Factory factory)
        {
            base.Initialize(connectionData, mode, homeDirectory, userDirectory, factory);
            if (AppSettings == null) AppSettings = ReadAppSettings(homeDirectory);
            if (MuitineServerAddress == null) MuitineServerAddress = AppSettings?.MuitineServerAddress;
            // Without given connection data the program connects to the database of its settings
            // file, checking the application user.
            if (ConnectionData == null)
                ConnectionData = new MuitineConnectionData(AppSettings?.ConnectionString ?? "") { ValidateMode = ConnectionValidateMode.Application };
            Modules = new MuitineModulesController(this);
            MuitineApplication.Initialize(this);
            Fendezo.Klevas.Core.Query.QueryManager.Initialize(this);
        }

        /// <summary>
        /// Reads the "AppSettings" of muitine.config.json, kept in home\cfg or in home; null when
        /// there is no such file.
        /// </summary>
        public static AppSettings ReadAppSettings(string homeDirectory)
        {
            const string configFile = "muitine.config.json";
            var path = Path.Combine(homeDirectory, "cfg", configFile);
            if (!File.Exists(path)) path = Path.Combine(homeDirectory, configFile);
            if (!File.Exists(path)) return null;

            return JsonConvert.DeserializeObject<MuitineJsonConfigRoot>(File.ReadAllText(path))?.AppSettings;
        }

        /// <summary>
        /// Checks the licence; on the first run the version is picked first. A cancelled pick
        /// returns false, a licence that is not found or is refused throws.
        /// </summary>
        public override bool CheckLicence()
        {
            try
            {
                LicenceManager.Check();
            }
            catch (OperationCanceledException)
            {
                return false;
            }

            if (string.IsNullOrEmpty(ApplicationId)) ApplicationId = LicenceManager.Id;
            return true;
        }

        /// <summary>
        /// Besides opening the database, the application user must exist and, unless the start is
        /// password-less, give the password kept for the user.
        /// </summary>
        protected override void ValidateConnection(DatabaseCore database, ConnectionData connectionData)
        {
            base.ValidateConnection(database, connectionData);
            if (connectionData.ValidateMode != ConnectionValidateMode.Application) return;

            var user = FindUser(database, connectionData.ApplicationUser);
            if (user == null)
                throw new UnauthorizedAccessException(Lang.GetString("VartotojasNerastas") + " " + connectionData.ApplicationUser);

            if (IgnorePasswordMode || connectionData.IsAutoPassword) return;

            if (!new MuitinePassword(user.EncodedPassword).CheckPassword(connectionData.ApplicationPassword ?? ""))
                throw new UnauthorizedAccessException(Lang.GetString("NeteisingasSlaptazodis"));
        }

        /// <summary>
        /// The connected user's row becomes the user manager.
        /// </summary>
        protected override void OnConnected()
        {
            base.OnConnected();
            var user = FindUser(Database, ConnectionData.ApplicationUser);
            if (user != null)
            {
                // Read as a kept row of this environment, so a change of the password saves it.
                user.EnvironmentCore = this;
                user.IsNew = false;
            }
            UserManager = new UserManager(this, user);

            // The active modules' queries are made known to the query manager before the report
            // system reads its templates from it.
            foreach (var module in Modules.List.Where(item => item.IsActive && item.Factory != null))
                foreach (var template in module.Factory.GetQueryTemplatesList())
                    QueryManagerCore.Instance?.RegisterTemplate(template);
            ReportSystemManager = new MuitineReportSystemManager();
        }

        private static muitvart FindUser(DatabaseCore database, string userCode)
        {
            var code = (userCode ?? "").Trim();
            return database.Select<muitvart>(new Expression().Eq(nameof(muitvart.user_kod), code), 1).FirstOrDefault();
        }

        protected override void OnUserConnectionRequest(CancelEventArgs args)
        {
            // Without a handler nobody gives the connection data, so the start stops.
            if (UserConnectionRequest == null)
            {
                args.Cancel = true;
                return;
            }

            UserConnectionRequest(this, args);
        }

        public void ShowException(Exception exception)
        {
            AppLog.LogException(exception);
            ShowExceptionRequest?.Invoke(exception);
        }

        /// <summary>
        /// Shows a warning; returns false when it was cancelled. Without a user interface the
        /// warning is only logged and counts as confirmed.
        /// </summary>
        public bool ShowWarning(string text, string caption, UiMessageBoxIcon icon, DataSourceEventArgs args)
        {
            AppLog.LogInformation(text);
            if (ShowWarningRequest == null) return true;
            ShowWarningRequest(text, caption, icon, args);
            return !(args?.Cancel ?? false);
        }

        public bool ShowMarkup(string markupText, string caption, UiMessageBoxIcon icon, DataSourceEventArgs args)
        {
            if (ShowMarkupRequest == null) return true;
            ShowMarkupRequest(markupText, caption, icon, args);
            return !(args?.Cancel ?? false);
        }

        public void ShowInfoLine(InfoLineType type, string text, InfoLineBehaviour behaviour, Action action = null, Color? color = null, Color? backColor = null, Font font = null)
        {
            ShowInfoLineRequest?.Invoke(type, text, behaviour, action, color, backColor, font);
        }

        public void CloseUi(bool hardClose)
        {
            CloseUiRequest?.Invoke(hardClose);
        }

        public void SendActionMessage(string message)
        {
            AppLog.LogInformation(message);
            ActionMessageSended?.Invoke(message);
        }

        internal bool RequestVersionChoose(LicenceInfo info)
        {
            return RaiseDataSourceRequest(VersionChooseFormRequest, info);
        }

        internal void RequestFirstTimeRun(LicenceInfo info)
        {
            var args = new DataSourceEventArgs(info, default(Rectangle));
            FirstTimeRunFormRequest?.Invoke(args);
        }

        internal bool RequestCloudHaspActivation(CloudHaspActivationData data)
        {
            return RaiseDataSourceRequest(CloudHaspActivateFormRequest, data);
        }

        /// <summary>
        /// Raises a dialog request; with no handler, or when the handler leaves Cancel set, the
        /// request counts as refused.
        /// </summary>
        private static bool RaiseDataSourceRequest(Action<DataSourceEventArgs> request, OrmEntityRowCore dataSource)
        {
            var args = new DataSourceEventArgs(dataSource, default(Rectangle));
            args.Cancel = true;
            request?.Invoke(args);
            return !args.Cancel;
        }

        public System.Collections.IEnumerable GetOpenedDocuments()
        {
            var args = new ObjectEventArgs(null);
            GetOpenedDocumentsRequest?.Invoke(args);
            return args.SourceObject as System.Collections.IEnumerable;
        }

        /// <summary>
        /// Points the Muitine server client at the server saved with the licence and gives it the
        /// proxy from the internet parameters.
        /// </summary>
        public void ConfigureHttp()
        {
            var module = CoreModule;
            if (module != null)
            {
                IWebProxy proxy = null;
                if (module._IT_ProxyUse.Value && !string.IsNullOrWhiteSpace(module._IT_ProxyAdress.Value))
                {
                    var webProxy = new WebProxy(module._IT_ProxyAdress.Value);
                    if (!string.IsNullOrWhiteSpace(module._IT_ProxyUserN.Value))
                        webProxy.Credentials = new NetworkCredential(module._IT_ProxyUserN.Value, module._IT_ProxyUserP.Value);
                    proxy = webProxy;
                }
                ProxyHttpClient.DefaultProxy = proxy;

                // The timeout parameter is in seconds; 0 keeps the client's own timeout.
                var timeout = module._IT_GlobalTimeout.Value;
                ProxyHttpClient.DefaultTimeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : (TimeSpan?)null;
            }

            var serverUrl = LicenceManager?.LicenceInfo?.ServerUrl;
            if (string.IsNullOrWhiteSpace(serverUrl)) serverUrl = MuitineServerAddress;
            if (string.IsNullOrWhiteSpace(serverUrl) || !Uri.TryCreate(serverUrl, UriKind.Absolute, out Uri uri)) return;

            var client = FendezoApplication.Services?.GetService(typeof(IAuthenticationService)) as MuitineServerClient;
            if (client != null && client.BaseAddress != uri) client.BaseAddress = uri;
        }

        [ThreadStatic]
        private static MuitineTableDescriptor threadSpecificDatabasePath;

        /// <summary>
        /// The database the current thread's queries go to, set from a query template's row type.
        /// </summary>
        public MuitineTableDescriptor ThreadSpecificDatabasePath
        {
            get { return threadSpecificDatabasePath; }
            set { threadSpecificDatabasePath = value; }
        }

        /// <summary>
        /// The database a row type is kept in.
        /// </summary>
        public MuitineTableDescriptor GetDatabasePath(Type rowType, bool isQuery)
        {
            return MuitineTableDescriptor.Get(this, rowType);
        }

        public void InitializeTestDataTree(string homeDirectory, string userDirectory)
        {
            TestDataTree = new MuitineTestDataTree(homeDirectory, userDirectory);
        }

        public string GetFormCaption()
        {
            var caption = $"Muitinė v{Version?.ToString(3)}";
            if (!string.IsNullOrWhiteSpace(UserName)) caption += $" - {UserName}";
            if (IsTestMode) caption += " [TEST]";
            return caption;
        }
    }
}
