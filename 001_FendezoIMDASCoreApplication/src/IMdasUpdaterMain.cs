/*
 * Entry point of the updater console program. It exits when another process of the same name is
 * running, then parses arguments and finds the configuration and database info relative to the
 * home directory. Next it sets process-wide switches, initializes and connects the environment,
 * and hands over to IMdasUpdaterApplicationRunner. The order matters: the home directory is
 * checked before any file lookup, the current directory is set before Initialize, the licence
 * check comes before reading its Id, and the connection is made before the runner starts. Errors
 * end up on the console; a cancellation prints only its message.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Orm.MySql;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Hasp;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Server.Core.MySql;
using Fendezo.Muitine.Server.UserService;
using Fendezo.Muitine.Dtar.ExternalImport;
using Fendezo.Muitine.ExternalOrder;
using Fendezo.Muitine.ExternalOrder.Engine;
using Fendezo.Muitine.IMdas.Hx.HxImport;
using Fendezo.Muitine.WindowsEssentialComponents;
using muitine.server.Shared.Enums.CloudHasp;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Login;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.DRAVARIOExistingItems.DravarioExistingItems;
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System.Linq;
using System.Security.Cryptography;
using System.Reflection;
using System.Diagnostics;
using muitine.server.Shared.Enums;

namespace Fendezo.IMDAS.Core.Application
{
    public class IMdasUpdaterMain
    {
        /// <summary>
        /// Copied onto the runner just before it runs, so a host must assign it before calling
        /// Main.
        /// </summary>
        public static Action<ServiceCollection> ExternalConfigureDependencies { get; set; }

        public static async Task Main(string[] args)
        {

            try
            {
                // Runs before any argument or file handling, so a duplicate instance exits without
                // reading configuration.
                CheckAnotherInstance();

                var currentApplicationArguments = new IMdasUpdaterApplicationArguments(args);
                
                string homePath = currentApplicationArguments.HomePath;

                // The arguments object resolves HomePath; a missing directory stops startup here,
                // before any configuration is read.
                if (!Directory.Exists(homePath))
                    throw new DirectoryNotFoundException($"Application working directory \"{homePath}\" is not found.");

                string connectionString = null;
                
                var environment = new MuitineEnvironment() { IsIMDASLanMode = true, MuitineServerAddress = "http://localhost:5000" };

                AddConfig(homePath, environment);

                // A positive MaxSqlConnections is used as given; a missing config, null
                // AppSettings, or a zero or negative value all fall back to 100.
                if (environment?.AppSettings?.MaxSqlConnections> 0)
                    ApplicationEnvironmentCore.DefaultMaxConnections = environment.AppSettings.MaxSqlConnections;
                else
                    ApplicationEnvironmentCore.DefaultMaxConnections = 100;

                connectionString = GetConnectionString(homePath);

                CustomsSystem.ConfigureSecurityProtocols();
                // These AppContext switches are set before the environment opens connections or
                // uses cryptography, so they are in place when those features first read them.
                AppContext.SetSwitch("Switch.System.Security.Cryptography.Xml.UseInsecureHashAlgorithms", true);
                AppContext.SetSwitch("Switch.System.Security.Cryptography.Pkcs.UseInsecureHashAlgorithms", true);
                AppContext.SetSwitch("TestSwitch.LocalAppContext.DisableCaching", true);

                AppContext.SetSwitch("Switch.System.Net.DontEnableTlsAlerts", false);
                AppContext.SetSwitch("Switch.System.Net.DontEnableSchUseStrongCrypto", false);

                AppContext.SetSwitch("Switch.System.Net.DontCheckCertificateEKUs", true);
                AppContext.SetSwitch("Switch.System.Net.DontEnableSchSendAuxRecord", true);


                // Makes relative paths used later resolve against the home directory.
                Directory.SetCurrentDirectory(homePath);
                DatabaseMysql.AlwaysUtf8 = true;
                environment.Initialize(new Fendezo.Framework.Core.Orm.MySql.MySqlConnectionData(connectionString), Klevas.KlevasApplicationMode.Local, homePath, homePath, null);
                MuitineApplication.Initialize(environment);
                // The licence check must come before its Id is read into ApplicationId.
                environment.LicenceManager.Check();
                environment.ApplicationId = environment.LicenceManager.Id;
                ConsoleHead();
                environment.IgnorePasswordMode = true;
                // IgnorePasswordMode is set before connecting. An empty or missing password is
                // replaced with a fixed string rather than passed as empty.
                environment.Connect(default(Klevas.DatabaseConnectionType), currentApplicationArguments.User, string.IsNullOrEmpty(currentApplicationArguments.Password)?"DEFAULT_PASSWORD_PLACEHOLDER": currentApplicationArguments.Password, null);
                // The licence engine's signatures are overridden only when the argument differs
                // from None; otherwise the engine keeps its own value.
                if (currentApplicationArguments.Signatures != Signatures.None)
                    environment.LicenceManager.LicenceEngine.Signatures = currentApplicationArguments.Signatures;

                var runner = new IMdasUpdaterApplicationRunner(environment);

                runner.InitializeFromCommandline(currentApplicationArguments);

                runner.ExternalConfigureDependencies = IMdasUpdaterMain.ExternalConfigureDependencies;

                await runner.RunAsync();

                currentApplicationArguments = null;
                homePath = null;
                connectionString = null;
                environment = null;
                runner = null;

            }
            catch (OperationCanceledException ce)
            {
                Console.WriteLine(ce.Message??"");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Counts running processes that share the entry assembly's file name, the current one
        /// included, so a count above 1 means another is running. When no location is available,
        /// the check is skipped.
        /// </summary>
        private static void CheckAnotherInstance()
        {
            var location = Assembly.GetEntryAssembly()?.Location;
            if (string.IsNullOrWhiteSpace(location))
                return;
            var path = Path.GetFileNameWithoutExtension(location);
            var processes = Process.GetProcessesByName(path).Count();
            if (processes > 1)
                throw new OperationCanceledException("Another instance of imdasupdater.exe is running, exiting now.");
        }

        /// <summary>
        /// Searches home\sqlserver\data, then parent\sqlserver\data, then
        /// parent\testserver\sqlserver\data. For a home of C:\X\app, these are C:\X\app\..., then
        /// C:\X\sqlserver\data, then C:\X\testserver\sqlserver\data. The last path is used without
        /// checking that it exists, so a missing file throws. A JSON body of null returns "".
        /// </summary>
        static string GetConnectionString( string homePath)
        {
            var fileName = "databaseinfo.json"; string sqlPath = Path.Combine(homePath, "sqlserver", "data");
            if (!Directory.Exists(sqlPath))
                sqlPath = Path.Combine(Directory.GetParent(homePath).FullName, "sqlserver", "data");

            if (!Directory.Exists(sqlPath))
                sqlPath = Path.Combine(Directory.GetParent(homePath).FullName, "testserver", "sqlserver", "data");
            sqlPath = Path.Combine(sqlPath, fileName);
            DatabaseInfo databaseInfo = JsonConvert.DeserializeObject<DatabaseInfo>(File.ReadAllText(sqlPath));
            if (databaseInfo == null)
                return "";
            // Connects as root with validation off. A missing host becomes localhost and a missing
            // port becomes 0.
            MySqlConnectionData connectionData = new MySqlConnectionData
            {
                ValidateMode = Klevas.Core.Login.ConnectionValidateMode.Off,
                Host = databaseInfo?.Host ?? "localhost",
                ServerUser = "root",
                ServerPassword = databaseInfo?.RootPassword??"",
                Database = databaseInfo?.Schema,
                Port = databaseInfo?.Port ?? 0
            };

            return connectionData.ConnectionString;
        }

        /// <summary>
        /// Looks for the file in home\cfg and otherwise in home itself, the parent of cfg. If
        /// neither exists, AppSettings is set to null. Malformed JSON throws out to Main.
        /// </summary>
        static void AddConfig(string homePath, MuitineEnvironment env)
        {
            var configFile = "muitine.config.json";
            string cfgPath = Path.Combine(homePath, "cfg");
            if (!File.Exists(Path.Combine(cfgPath, configFile)))
                cfgPath = Directory.GetParent(cfgPath).FullName;
            var fullPath = Path.Combine(cfgPath, configFile);
            try
            {
                MuitineJsonConfigRoot config = null;
                if (File.Exists(fullPath))
                    config = JsonConvert.DeserializeObject<MuitineJsonConfigRoot>(File.ReadAllText(fullPath));
                AppSettings appSettings = config?.AppSettings;
                    
                env.AppSettings = appSettings;
            }
            catch
            {
                throw;
            }
        }

        static void ConsoleHead()
        {
            // Reads MuitineApplication.Environment, so this must run after
            // MuitineApplication.Initialize.
            Console.WriteLine("EM-Vartai updater " + MuitineApplication.Environment.Version.ToString());
            Console.WriteLine("(C) UAB Fendezo");
            Console.WriteLine("");
        }
    }
}
