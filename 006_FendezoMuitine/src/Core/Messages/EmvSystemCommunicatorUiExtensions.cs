using System;
using System.Threading;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Runs of the EMV gateway started by the program itself (not by a form).
    /// </summary>
    public static class EmvSystemCommunicatorUiExtensions
    {
        /// <summary>
        /// Opens the list of the authorised trader's documents (IE07); isEmvActivated tells whether
        /// the gateway is in use (the list is the same either way).
        /// </summary>
        public static void RunAuthTraderList(bool isEmvActivated)
        {
            ArchiveLauncher.Run(ArchiveLauncherMode.ShowForm, ArchiveKind.IgaliotasGavejas);
        }

        /// <summary>
        /// Reads the gateway's new messages every EmvParameters.ListRefreshInterval seconds until
        /// the EMV module stops the automatic update; a change of the settings starts the wait
        /// over. Each run's result is announced as a TraderLog data change, so open lists refresh.
        /// </summary>
        public static async Task StartAutomaticUpdate()
        {
            var module = MuitineApplication.Environment.EmvModule;
            var token = module.AutomaticUpdateToken;
            var reset = new SemaphoreSlim(0);
            EventHandler onReset = (sender, e) => reset.Release();
            module.AutomaticTimerReset += onReset;
            try
            {
                while (!token.IsCancellationRequested)
                {
                    var parameters = new EmvParameters();
                    parameters.Initialize();
                    var interval = TimeSpan.FromSeconds(Math.Max(parameters.ListRefreshInterval, 120));
                    try
                    {
                        if (await reset.WaitAsync(interval, token))
                            continue;
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }
                    if (!parameters.AutomaticRefresh)
                        continue;
                    var runner = new EmvSystemCommunicator
                    {
                        Caller = EmvSystemCommunicatorCaller.Emv,
                        Mode = TraderApplicationMode.Synchronize,
                        Filter = new TraderMessagesFilter { CustomsSystem = CustomsSystemName.EMV, IsSynchronizeFilter = true }
                    };
                    await runner.RunAsync();
                    MuitineApplication.Environment.RegisterDataChange(new DataChangeEventArgs(typeof(TraderLog), null, runner.Result));
                }
            }
            finally
            {
                module.AutomaticTimerReset -= onReset;
            }
        }
    }
}
