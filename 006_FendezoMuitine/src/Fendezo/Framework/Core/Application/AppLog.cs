using System;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// The program's log. It writes to the logger FendezoApplication made from the runner.
    /// </summary>
    public static class AppLog
    {
        public static Serilog.ILogger Logger
        {
            get { return Serilog.Log.Logger; }
            set { Serilog.Log.Logger = value; }
        }

        public static void LogException(Exception exception)
        {
            Logger.Error(exception, exception?.Message ?? "");
        }

        public static void LogCritical(string message)
        {
            Logger.Fatal(message);
        }

        public static void LogInformation(string message)
        {
            Logger.Information(message);
        }
    }
}
