using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// Starts a windowed program: its log and services, its environment, the licence check and the
    /// login, then its main window until it closes. A program overrides the hooks.
    /// </summary>
    public abstract class ApplicationRunnerCore : IApplicationRunner
    {
        private SplashScreenHelperCore splashScreen;

        protected ApplicationRunnerCore(Factory factory, string homeDirectory, string userDirectory, bool isTestMode)
        {
            Factory = factory;
            HomeDirectory = homeDirectory;
            UserDirectory = userDirectory;
            IsTestMode = isTestMode;
        }

        public Factory Factory { get; private set; }

        public string HomeDirectory { get; private set; }

        public string UserDirectory { get; private set; }

        public bool IsTestMode { get; private set; }

        public string DefaultApplicationUser { get; set; }

        public string DefaultApplicationPassword { get; set; }

        /// <summary>
        /// A connection string that replaces the login.
        /// </summary>
        public string DefaultConnectionString { get; set; }

        public string DefaultLanguage { get; set; }

        public bool ShowSplashScreen { get; set; } = true;

        /// <summary>
        /// The environment of the last run.
        /// </summary>
        public ApplicationEnvironmentCore ApplicationEnvironment { get; private set; }

        public bool IsClosedWithException { get; private set; }

        public Exception CloseException { get; private set; }

        public virtual string LogDirectory => Path.Combine(HomeDirectory, "log");

        public virtual string LogFilePattern { get => "log-.log"; }

        public virtual Serilog.ILogger CreateLogger()
        {
            return new LoggerConfiguration().MinimumLevel.Information()
                .WriteTo.File(Path.Combine(LogDirectory, LogFilePattern), rollingInterval: RollingInterval.Day)
                .CreateLogger();
        }

        /// <summary>
        /// Runs the program until its window closes: Prepare, then the licence check and the login
        /// (ConnectApplication), then RunConnected. A refused licence or a cancelled login ends the
        /// run. An exception ends it with IsClosedWithException and CloseException.
        /// </summary>
        public void Run()
        {
            try
            {
                var environment = Prepare();
                bool isConnected = environment.ConnectApplication();
                CloseSplashScreen();
                if (!isConnected) return;

                RunConnected(environment);
            }
            catch (Exception ex)
            {
                IsClosedWithException = true;
                CloseException = ex;
                AppLog.LogException(ex);
            }
            finally
            {
                CloseSplashScreen();
                System.Windows.Forms.Application.ThreadException -= Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            }
        }

        /// <summary>
        /// Everything before the licence check: the log and the services, the exception hooks, the
        /// environment with its requests wired, the splash screen and the user interface. Returns
        /// the environment, not connected.
        /// </summary>
        public ApplicationEnvironmentCore Prepare()
        {
            FendezoApplication.ConfigureDependencies(this, ConfigureDependencies);

            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            var environment = GetApplicationEnvironment();
            environment.IsTestMode = IsTestMode;
            ApplicationEnvironment = environment;
            ConfigureInitializeRequests(environment);
            environment.Initialize(null, KlevasApplicationMode.Local, HomeDirectory, UserDirectory, Factory);

            if (ShowSplashScreen)
            {
                splashScreen = GetSplashScreenHelper();
                splashScreen?.Show();
            }

            ConfigureUiSystem(environment);
            if (!UiSystem.IsInitialized) UiSystem.Initialize(Factory);

            return environment;
        }

        private void CloseSplashScreen()
        {
            splashScreen?.Close();
            splashScreen = null;
        }

        /// <summary>
        /// The part of the start that follows the licence check and the login, on an environment
        /// that is connected: ConfigureAfterConnect, then the administration window or the main
        /// window until it closes, then OnApplicationClose. Run calls it only after
        /// ConnectApplication succeeded; a test calls it with the environment of Prepare, connected
        /// to its own database.
        /// </summary>
        public void RunConnected(ApplicationEnvironmentCore environment)
        {
            CloseSplashScreen();
            ApplicationEnvironment = environment;

            ConfigureAfterConnect(environment);

            IUiForm form;
            if (IsAdministrationMode(environment))
            {
                var administrationForm = GetApplicationAdministrationForm();
                administrationForm.Initialize(Factory);
                form = (IUiForm)administrationForm.GetControl();
            }
            else
            {
                var mainForm = GetApplicationMainForm();
                mainForm.Initialize(Factory);
                var mdiForm = (IUiMdiForm)mainForm.GetControl();
                UiSystem.MainForm = mdiForm;
                form = mdiForm;
            }

            form.UiClosing += (sender, e) =>
            {
                var mdiForm = form as IUiMdiForm;
                if (mdiForm != null)
                {
                    foreach (var child in mdiForm.GetMdiChildren())
                    {
                        OnMainFormChildClosing(child, e);
                        if (e.Cancel) return;
                    }
                }
                OnMainFormClosing(e);
            };
            form.UiShown += (sender, e) => OnMainFormShown();

            OnStartBeforeMainFormShow();
            System.Windows.Forms.Application.Run(new ApplicationContext((Form)form.NativeControl));
            // The message loop leaves another context behind; the closing work still runs its user
            // interface tasks on this thread.
            SynchronizationContext.SetSynchronizationContext(UiSystem.Context);

            UiSystem.MainForm = null;
            OnApplicationClose();
        }

        /// <summary>
        /// True when the connection data open the database and pass its user check.
        /// </summary>
        protected bool IsConnectionValid(ConnectionData connectionData)
        {
            try
            {
                ApplicationEnvironment.ValidateConnection(connectionData);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.LogException(ex);
                return false;
            }
        }

        protected virtual void ConfigureDependencies(ServiceCollection services)
        {
        }

        protected abstract ApplicationEnvironmentCore GetApplicationEnvironment();

        /// <summary>
        /// Wires the environment's requests (licence, login, messages) to the user interface
        /// before the environment starts.
        /// </summary>
        protected virtual void ConfigureInitializeRequests(ApplicationEnvironmentCore environment)
        {
        }

        protected virtual SplashScreenHelperCore GetSplashScreenHelper()
        {
            return null;
        }

        protected virtual void ConfigureUiSystem(ApplicationEnvironmentCore environment)
        {
        }

        protected virtual void ConfigureAfterConnect(ApplicationEnvironmentCore environment)
        {
        }

        public virtual bool IsAdministrationMode(ApplicationEnvironmentCore environment)
        {
            return false;
        }

        protected abstract UiModelMdiForm GetApplicationMainForm();

        protected abstract UiModelForm GetApplicationAdministrationForm();

        protected virtual void OnStartBeforeMainFormShow()
        {
        }

        protected virtual void OnMainFormShown()
        {
        }

        /// <summary>
        /// The main window is closing; Cancel keeps it open.
        /// </summary>
        protected virtual void OnMainFormClosing(CancelEventArgs args)
        {
        }

        /// <summary>
        /// A child window closes because the main window closes; Cancel keeps both open.
        /// </summary>
        protected virtual void OnMainFormChildClosing(IUiForm form, CancelEventArgs args)
        {
        }

        protected virtual void OnApplicationClose()
        {
        }

        protected virtual void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            AppLog.LogException(e.Exception);
        }

        protected virtual void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            if (exception != null) AppLog.LogException(exception);
        }
    }
}
