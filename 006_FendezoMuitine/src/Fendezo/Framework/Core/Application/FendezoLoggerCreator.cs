using System.Configuration;
using Serilog;
using Serilog.Events;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// Makes a program's log. The least level is read from the application settings
    /// ("&lt;prefix&gt;:serilog:minimum-level", e.g. "imdas:serilog:minimum-level"); Information
    /// when not set.
    /// </summary>
    public class FendezoLoggerCreator
    {
        public string AppSettingsPrefix { get; set; } = "";

        public Serilog.ILogger Create()
        {
            var level = LogEventLevel.Information;
            var setting = ConfigurationManager.AppSettings[AppSettingsPrefix + ":serilog:minimum-level"];
            if (!string.IsNullOrEmpty(setting)) level = (LogEventLevel)System.Enum.Parse(typeof(LogEventLevel), setting, true);

            return new LoggerConfiguration().MinimumLevel.Is(level).CreateLogger();
        }
    }
}
