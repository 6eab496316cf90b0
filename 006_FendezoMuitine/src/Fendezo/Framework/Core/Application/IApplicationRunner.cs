namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// What FendezoApplication needs from a program to set up its services and its log.
    /// </summary>
    public interface IApplicationRunner
    {
        string LogDirectory { get; }

        string HomeDirectory { get; }

        string LogFilePattern { get; }

        Serilog.ILogger CreateLogger();
    }
}
