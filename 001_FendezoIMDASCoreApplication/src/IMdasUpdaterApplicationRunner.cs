/*
 * Runs one updater pass against an environment that is already connected.
 * InitializeFromCommandline must be called first so that Mode and the ping flag are set. RunAction
 * registers services in the shared FendezoApplication container and then takes one of two
 * branches. The first only pings two remote services. The second runs the Hx engine with timed log
 * entries and, in Import mode, follows it with the external import and PDF creation, each of which
 * logs its own exceptions. ExternalConfigureDependencies lets a host add registrations after the
 * built-in ones.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Utilities;
using Fendezo.Muitine.Core.Print;
using Fendezo.MDAS;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Server.UserService;
using Fendezo.Muitine.Server.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.IMdas.Hx.HxImport;
using Fendezo.Muitine.Mdas.Service;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Hasp;
using Fendezo.Muitine.Dtar.ExternalImport;
using Fendezo.Muitine.ExternalOrder;
using Fendezo.Muitine.ExternalOrder.Engine;
using Fendezo.Muitine.IMdas.Hx;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Events;
using System;
using System.Diagnostics;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using System.IO;

namespace Fendezo.IMDAS.Core.Application
{
    public class IMdasUpdaterApplicationRunner : SimpleDataTaskRunner, IApplicationRunner
    {
        MuitineEnvironment muitineEnvironment;

        /// <summary>
        /// When true, RunAction only pings the services and skips the engine and every import step.
        /// </summary>
        bool onlyPingService = false;

        /// <summary>
        /// Invoked last in ConfigureDependencies, so its registrations come after the defaults. A
        /// single-service resolve from Microsoft DI returns the last registration for a type.
        /// </summary>
        public Action<ServiceCollection> ExternalConfigureDependencies { get; set; } = null;

        public IMdasUpdaterApplicationRunner(MuitineEnvironment environment) : base(environment)
        {
            // Process-wide static flag; Main sets the same value before initializing the
            // environment.
            DatabaseMysql.AlwaysUtf8=true;
            this.muitineEnvironment = environment;
        }

        public HxEngineMode Mode { get; private set; }

        #region IApplicationRunner


        public string LogDirectory => null;

        public string HomeDirectory => null;

        public string LogFilePattern => null;

        #endregion

        /// <summary>
        /// Copies only Mode and Ping. User, Password and Signatures are used by Main when
        /// connecting.
        /// </summary>
        public void InitializeFromCommandline(IMdasUpdaterApplicationArguments arguments)
        {
            Mode = arguments.Mode;
            onlyPingService = arguments.Ping;
        }
        protected override void RunAction()
        {

            // Must come before any FendezoApplication.Services lookup below, because the logger
            // factory, statistics registrar and import API are resolved from that container.
            FendezoApplication.ConfigureDependencies(this, ConfigureDependencies);
            if (onlyPingService)
            {
                // Both pings are always attempted, and each one prints its marker line only on
                // success; a failed ping prints nothing.
                if (PingMDASservice())
                    Console.WriteLine("MDASPingSuccessful");
                if (PingEMVservice())
                    Console.WriteLine("EMVPingSuccessful");
            }
            else
            {
                var factory = FendezoApplication.Services.GetService(typeof(ILoggerFactory)) as ILoggerFactory;

                // Replaces the inherited Logger for this run. If no ILoggerFactory is registered,
                // the as-cast yields null and this line throws.
                Logger = factory.CreateLogger<IMdasUpdaterApplicationRunner>();

                Stopwatch sw = new Stopwatch();

                Logger.LogInformation($"===> Start process {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}");
                sw.Start();

                // atnaujiname
                var statisticsRegistrar = FendezoApplication.Services.GetService<IMdasStatisticsRegistrator>();
                var engine = new HxEngine(MuitineApplication.Environment, MuitineApplication.Environment.IMdasModule.DataSourceAPI, Logger, statisticsRegistrar);
                engine.Mode = Mode;

                // With exceptions turned off, engine failures surface through IsError and
                // Exception. The run therefore carries on to the Import-only steps even after an
                // engine error.
                engine.ThrowsException = false;

                AttachProgressEvents(engine, false);
                engine.Run();
                if (engine.IsError)
                    Logger.LogError("===> HxRunner error: " + engine.Exception.Message);
                // Runs only in Import mode, after the engine, in a fixed order: external import
                // first, then PDFs.
                if (Mode == HxEngineMode.Import)
                {
                    ExecuteDtarExternalImport();
                    ExecutePdfCreator();
                }
                
                sw.Stop();
                // Elapsed time covers the engine and any Import-mode steps, given in seconds, for
                // example 12.5s.
                Logger.LogInformation($"===> End process {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")} Duration: {sw.Elapsed.TotalSeconds}s");
            }
        }

        private bool PingMDASservice()
        {
            MDASSystem client = new MDASSystem();
            // If MdasModule is null, the whole chain yields null and an empty address is passed to
            // the client.
            client.InitEnviroment(new MDASRequest {
                WSSystemAddr = MuitineApplication.Environment.MdasModule?.PAR_WSADDRESS.Value??"" });
            return client.Ping();
        }

        private bool PingEMVservice()
        {
            EmvSystemClient client = new EmvSystemClient();
            client.InitEnviroment(new EmvRequest {
                Connection = new EmvConnection {
                    Url = MuitineApplication.Environment.EmvModule?.PAR_EMVADDRESS.Value ?? "" } });
            return client.Ping();
        }

        /// <summary>
        /// Exceptions are logged rather than rethrown, so a PDF failure does not end the run.
        /// Output goes to the customs module's export directory.
        /// </summary>
        void ExecutePdfCreator()
        {
            try
            {
                var pdfCreator = new AutomaticDocumentPdfCreator(MuitineApplication.Environment);
                pdfCreator.OutputPath = MuitineApplication.Environment.CustomsModule.PdfExportDirectory;
                AttachProgressEvents(pdfCreator);
                pdfCreator.Run();
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

        void ExecuteDtarExternalImport()
        {
            try
            {
                var api = FendezoApplication.Services.GetRequiredService<IDtarExternalImportApi>();
                var engine = new DtarExternalImportEngine(api, Logger, FendezoApplication.Services);
                // Always Load mode, whatever Hx mode the runner was given.
                engine.Mode = DtarExternalImportEngineMode.Load;
                AttachProgressEvents(engine);
                engine.Run();
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }

       
        /// <summary>
        /// Environment, main application and authentication services are singletons, shared for the
        /// whole process; the others are transient, so each resolve creates a new instance.
        /// </summary>
        void ConfigureDependencies(Microsoft.Extensions.DependencyInjection.ServiceCollection services)
        {
            services.AddSingleton(typeof(IEnvironmentService), typeof(MuitineEnvironmentService));

            services.AddTransient(typeof(HttpClient), typeof(ProxyHttpClient));

            services.AddSingleton(typeof(IMainApplicationService), typeof(MuitineMainApplicationService));
            services.AddSingleton(typeof(IAuthenticationService), typeof(MuitineServerClient));
            services.AddTransient(typeof(IHaspClient), typeof(HaspClient));
            services.AddTransient(typeof(IExternalOrderApiClientFactory), typeof(ExternalOrderApiClientFactory));
            services.AddTransient(typeof(IExternalOrderOperations), typeof(ExternalOrderOperations));
            services.AddTransient(typeof(IDataSourceApi), typeof(DRAVARIODataSourceApi));
            
            services.AddTransient<IMdasStatisticsRegistrator, IMdasUpdaterStatisticsRegistrator>();
            
            services.AddTransient(typeof(IDtarExternalImportApi), typeof(DravarioDtarExternalImportApi));

            this.ExternalConfigureDependencies?.Invoke(services);
        }


        /// <summary>
        /// Builds the Serilog logger from application settings read under the "imdas" prefix.
        /// </summary>
        public Serilog.ILogger CreateLogger()
        {
            return new FendezoLoggerCreator { AppSettingsPrefix = "imdas" }.Create();
        }
    }
}
