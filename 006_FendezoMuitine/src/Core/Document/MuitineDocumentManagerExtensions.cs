/*
 * Connects a documents manager to the UI and runs it, either directly or from a timer. Run does
 * nothing in authorized trader mode. Otherwise it builds a manager and sets its mode, its active
 * document and any opened documents. It then attaches the UI handlers, turns off exception
 * throwing and starts the manager. Of the two handlers, one opens an MDI form and the other blocks
 * until the active documents have been fetched.
 */
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


namespace Fendezo.Muitine.Core.Document
{
    public static class CurrentMuitineDocumentsManagerExtensions
    {
        public static void AttachUi(this CurrentMuitineDocumentsManager manager)
        {
            // Each execute request opens a new MDI collection form built from the request
            // arguments.
            manager.ExecuteRequest += (args) =>
            {
                ((CustomsModuleFactory)MuitineApplication.Environment.CustomsModule.Factory).ShowMdiForm(() => new MuitineDocumentCollectionUiModelForm(args));
            };

            manager.ActiveDocumentsRequest += (args) =>
            {
                IEnumerable<MuitineDocumentHead> result = null;

                // The fetch runs through UiSystem.StartNew, and the closure writes into result.
                var task = Fendezo.Klevas.Core.Application.UiSystem.StartNew(() =>
                {
                    result = MuitineDocumentCollectionUiModelForm.GetDataSources();
                });

                // Wait blocks the calling thread until the fetch finishes, so result is set before
                // it is handed back in args.
                task.Wait();
                args.Documents = result;
            };
        }

        internal static void Run(CurrentMuitineDocumentsManagerMode mode, IEnumerable<MuitineDocumentHead> openedDataSources = null, ILogger logger = null)
        {
            if (MuitineApplication.Environment.IsAuthorizedTraderMode)
                return;

            var manager = new CurrentMuitineDocumentsManager(MuitineApplication.Environment, logger);
            
            manager.Mode = mode;

            var activeDataSource = (MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory)?.GetActiveMuitineDocument();
            manager.ActiveMuitineDocument = activeDataSource;

            // When null is passed, the manager keeps its own ActiveDocuments value.
            if (openedDataSources != null)
                manager.ActiveDocuments = openedDataSources;

            // Handlers are attached before Run, so requests raised during the run reach them.
            AttachUi(manager);

            manager.ThrowsException = false;
            manager.Run();        
        }

        internal static CurrentMuitineDocumentsManagerTimer GetTimer(this CancellationToken token, ILogger logger) => new CurrentMuitineDocumentsManagerTimer(token, logger);

    }

    public partial class CurrentMuitineDocumentsManagerTimer : AsyncTaskTimer
    {
        const int REFRESH_INTERVAL_SECONDS = 30;

        public override async Task ActionAsync(CancellationToken token)
        {           
            // The token only stops Task.Run from starting if it is already cancelled, because Run
            // itself does not receive it.
            await Task.Run(() => CurrentMuitineDocumentsManagerExtensions.Run(CurrentMuitineDocumentsManagerMode.Update, logger: Logger), token);
        }
    }
}
