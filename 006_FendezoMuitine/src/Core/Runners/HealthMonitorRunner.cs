/*
 * RunAction runs the checks in a fixed order, logging progress and failures, then adds environment
 * parameters and only then replaces Report. GetResultHTML and GetResultText read Report, so until
 * a run completes they describe the previous run, or an empty report. When HealthAction is
 * SendMail, the mail is built from that new Report and passed to the SendMailFormCaller handler,
 * on the UI thread when needed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Support;
using muitine.server.Shared.Models;

namespace Fendezo.Muitine.Core.Runners
{
    /// <summary>
    /// Checks the program's health: reaches the database and the servers of the settings (the
    /// Muitine LAN server, the updates site, the support mail server) and gathers the program's
    /// parameters into a HealthReport. With HealthAction.SendMail the report is then handed, as a
    /// support mail, to SendMailFormCaller.
    /// </summary>
    public class HealthMonitorRunner : SimpleDataTaskRunner
    {
        /// <summary>
        /// In milliseconds, so an unreachable server costs at most about five seconds per check.
        /// </summary>
        private const int ConnectTimeout = 5000;

        public HealthMonitorRunner(MuitineEnvironment environment) : base(environment, false)
        {
            MuitineEnvironment = environment;
        }

        public MuitineEnvironment MuitineEnvironment { get; }

        /// <summary>
        /// Asks the user interface to show the mail of the report; the handler may set Cancel.
        /// </summary>
        public event Action<SupportMailMessage, CancelEventArgs> SendMailFormCaller;

        /// <summary>
        /// Width the step texts of the log are padded to.
        /// </summary>
        public int LogWidth { get; set; } = 80;

        /// <summary>
        /// 0 logs only the failed checks; above 0 every check.
        /// </summary>
        public int LogLevel { get; set; }

        public HealthAction HealthAction { get; set; } = HealthAction.ShowResults;

        /// <summary>
        /// The report of the last run.
        /// </summary>
        public HealthReport Report { get; private set; } = new HealthReport();

        protected override void RunAction()
        {
            var report = new HealthReport();
            var settings = MuitineEnvironment.AppSettings;

            // The order here is the order of checks and log lines. The server address from the
            // environment wins over the one in settings. The mail server port falls back to 25
            // when settings are missing or the port is not above 0.
            var checks = new (string Name, Func<PingResult> Check)[]
            {
                ("Database", CheckDatabase),
                (nameof(settings.MuitineServerAddress), () => CheckUri(MuitineEnvironment.MuitineServerAddress ?? settings?.MuitineServerAddress)),
                (nameof(settings.UpdatesAddress), () => CheckUri(settings?.UpdatesAddress)),
                (nameof(settings.SupportMailServer), () => CheckHost(settings?.SupportMailServer, settings != null && settings.SupportMailPort > 0 ? settings.SupportMailPort : 25)),
            };

            for (int i = 0; i < checks.Length; i++)
            {
                if (IsCancellationRequested)
                    break;
                // Progress is i*100/Length, so with four checks it reads 0, 25, 50 and 75. Names
                // are padded to LogWidth-20 characters (60 at the default of 80), never to a
                // negative width.
                LogBegin(checks[i].Name.PadRight(Math.Max(0, LogWidth - 20)), (decimal)i * 100 / checks.Length);
                var result = checks[i].Check();
                // Null means the setting was empty. Nothing is added to the report or logged for
                // that check.
                if (result == null)
                    continue;
                report.PingResults.Add(result);
                // A failure is always logged, as an error; a success is logged only when LogLevel
                // is above 0.
                if (!result.IsSuccess || LogLevel > 0)
                    LogMessage($"{checks[i].Name}: {result.Address} {(result.IsSuccess ? "OK" : LangSys.GetString("Error"))}", !result.IsSuccess);
            }

            // Also reached after cancellation, so a cancelled run still replaces Report, holding
            // the checks done so far plus the parameters.
            AddParameters(report);
            Report = report;
            LogEnd(Lang.GetString("CheckOfProgramsHealth"));

            if (HealthAction == HealthAction.SendMail)
                CallSendMailForm();
        }

        /// <summary>
        /// The report as a page: the checks with their address, result and time, then the
        /// program's parameters.
        /// </summary>
        public string GetResultHTML()
        {
            // Every text value is HTML-encoded. Times are printed with no decimals, so 12.6 ms
            // shows as 13.
            var html = new StringBuilder();
            html.AppendLine("<html><head><meta charset=\"utf-8\"></head><body>");
            html.AppendLine($"<h3>{Encode(Lang.GetString("CheckOfProgramsHealth"))}</h3>");
            html.AppendLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
            html.AppendLine($"<tr><th>{Encode(nameof(PingResult.Address))}</th><th>{Encode(nameof(PingResult.IsSuccess))}</th><th>{Encode(nameof(PingResult.ExecutionTimeInMs))}</th></tr>");
            foreach (var result in Report.PingResults)
                html.AppendLine($"<tr style=\"color:{(result.IsSuccess ? "green" : "red")}\"><td>{Encode(result.Address)}</td><td>{result.IsSuccess}</td><td>{result.ExecutionTimeInMs:0}</td></tr>");
            html.AppendLine("</table><br/>");
            html.AppendLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
            foreach (var parameter in Report.HealthParameters)
                html.AppendLine($"<tr><td>{Encode(parameter.Name)}</td><td>{Encode(parameter.ParameterValue)}</td></tr>");
            html.AppendLine("</table></body></html>");
            return html.ToString();
        }

        private PingResult CheckDatabase()
        {
            var database = MuitineEnvironment.Database;
            // Without a database the failure carries no time.
            if (database == null)
                return new PingResult("Database", false);
            var watch = Stopwatch.StartNew();
            try
            {
                using (var connection = database.OpenConnection())
                    return new PingResult(connection.DataSource, true, watch.Elapsed.TotalMilliseconds);
            }
            catch (Exception ex)
            {
                LogMessage(ex.Message, true);
                return new PingResult("Database", false, watch.Elapsed.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Null when the setting is empty (nothing to check).
        /// </summary>
        private PingResult CheckUri(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return null;
            // A relative or malformed address fails without any connection attempt, and its time
            // stays at the default.
            if (!Uri.TryCreate(address, UriKind.Absolute, out Uri uri))
                return new PingResult(address, false);
            // The full text is kept as the address shown. Uri supplies the scheme's default port
            // when none is written, for example 443 for https.
            return Connect(address, uri.Host, uri.Port);
        }

        private PingResult CheckHost(string host, int port)
        {
            if (string.IsNullOrWhiteSpace(host))
                return null;
            // The address shown is host and port, for example "host:25".
            return Connect($"{host}:{port}", host, port);
        }

        /// <summary>
        /// A server counts as reached when a TCP connection to its port opens within the timeout.
        /// </summary>
        private PingResult Connect(string address, string host, int port)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.BeginConnect(host, port, null, null);
                    // The wait handle is signalled on failure too, so Connected confirms the
                    // connection. When the timeout runs out, both are false and the using block
                    // closes the client.
                    bool isSuccess = connect.AsyncWaitHandle.WaitOne(ConnectTimeout) && client.Connected;
                    // EndConnect is called only on success, which completes the asynchronous
                    // connect.
                    if (isSuccess)
                        client.EndConnect(connect);
                    return new PingResult(address, isSuccess, watch.Elapsed.TotalMilliseconds);
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from name resolution, becomes a failed result
                // carrying the elapsed time.
                LogMessage(ex.Message, true);
                return new PingResult(address, false, watch.Elapsed.TotalMilliseconds);
            }
        }

        private void AddParameters(HealthReport report)
        {
            var environment = MuitineEnvironment;
            report.HealthParameters.Add(new HealthParameter(nameof(environment.ApplicationId), environment.ApplicationId));
            // A missing version or licence manager gives a null value, which Encode shows as empty
            // in the HTML.
            report.HealthParameters.Add(new HealthParameter(nameof(environment.Version), environment.Version?.ToString()));
            report.HealthParameters.Add(new HealthParameter(nameof(environment.UserName), environment.UserName));
            report.HealthParameters.Add(new HealthParameter(nameof(environment.HomeDirectory), environment.HomeDirectory));
            report.HealthParameters.Add(new HealthParameter(nameof(environment.UserDirectory), environment.UserDirectory));
            report.HealthParameters.Add(new HealthParameter("LicenceType", environment.LicenceManager?.LicenceType.ToString()));
            report.HealthParameters.Add(new HealthParameter(nameof(System.Environment.OSVersion), System.Environment.OSVersion.ToString()));
            report.HealthParameters.Add(new HealthParameter(nameof(System.Environment.MachineName), System.Environment.MachineName));
            report.HealthParameters.Add(new HealthParameter("Runtime", System.Environment.Version.ToString()));
            report.HealthParameters.Add(new HealthParameter(nameof(System.Environment.Is64BitProcess), System.Environment.Is64BitProcess.ToString()));
        }

        /// <summary>
        /// The mail carries the report as its text and as the page attached; the form is shown on
        /// the user interface's thread.
        /// </summary>
        private void CallSendMailForm()
        {
            // The plain text goes in the body, and the HTML page is written to a work file that is
            // then attached.
            var message = new SupportMailMessage
            {
                Subject = Lang.GetString("CheckOfProgramsHealth"),
                Body = GetResultText()
            };
            message.AddAttachment(SupportMailMessage.WriteWorkFile("html", Encoding.UTF8.GetBytes(GetResultHTML())));

            // The delegate is copied once, so the null check and the call use the same handler.
            var handler = SendMailFormCaller;
            if (handler == null)
                return;
            var args = new CancelEventArgs();
            // Send is synchronous, so the runner waits until the handler returns. When there is no
            // UI context, or the code is already on it, the handler runs directly.
            if (UiSystem.IsInitialized && UiSystem.Context != null && SynchronizationContext.Current != UiSystem.Context)
                UiSystem.Context.Send(state => handler(message, args), null);
            else
                handler(message, args);
        }

        private string GetResultText()
        {
            var text = new StringBuilder();
            foreach (var result in Report.PingResults)
                text.AppendLine($"{result.Address}: {result.IsSuccess} ({result.ExecutionTimeInMs:0} ms)");
            text.AppendLine();
            foreach (var parameter in Report.HealthParameters)
                text.AppendLine($"{parameter.Name}: {parameter.ParameterValue}");
            return text.ToString();
        }

        private static string Encode(string text)
        {
            // Null becomes an empty string before encoding.
            return WebUtility.HtmlEncode(text ?? "");
        }
    }
}
