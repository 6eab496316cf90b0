/*
 * Runs the shared updater twice. The first run, in Update mode, learns whether newer classifier
 * data exists; only when it does, a second run in ClassificationUpdate mode installs it. The
 * second run reuses the DataInfo from the first, and the installed version is passed on to the
 * environment.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application.Update;
using Microsoft.Extensions.DependencyInjection;

namespace Fendezo.Muitine.Core.Application.Updater
{
    /// <summary>
    /// Classification update (menu command, currency rates list): checks the version on the
    /// update source and installs it when it is newer.
    /// </summary>
    public class ClassificationUpdatesRunner : SimpleDataTaskRunner
    {
        public ClassificationUpdatesRunner(MuitineEnvironment environment) : base(environment)
        {
        }

        protected override void RunAction()
        {
            var environment = (MuitineEnvironment)Environment;
            var updater = FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();
            // The updater's progress is relayed through this runner when the updater is itself a
            // task runner.
            if (updater is SimpleDataTaskRunner runner) AttachProgressEvents(runner);

            updater.Mode = ApplicationUpdaterMode.Update;
            updater.Run();

            // Without the ClassificationUpdated flag, only a message is logged and nothing is
            // downloaded.
            if (!updater.Result.HasFlag(ApplicationUpdaterResult.ClassificationUpdated))
            {
                LogMessage(Lang.GetString("KlasifikatoriaiAtnaujinti"));
                return;
            }

            updater.Mode = ApplicationUpdaterMode.ClassificationUpdate;
            updater.Run();
            environment.NewClassificationVersion = updater.DataInfo?.Version;
        }
    }
}
