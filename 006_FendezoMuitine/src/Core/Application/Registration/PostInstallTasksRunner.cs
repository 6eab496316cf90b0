using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Prepares the installation for the picked licence version: after the pick the program's
	/// folders are made, after the first connection the program's shortcuts are written.
	/// </summary>
	public class PostInstallTasksRunner : SimpleDataTaskRunner
	{
		public PostInstallTasksRunner(MuitineEnvironment environment) : base(environment)
		{
		}

		public PostInstallTaskMode Mode { get; set; } = PostInstallTaskMode.AfterVersionPick;

		private MuitineEnvironment MuitineEnvironment => (MuitineEnvironment)Environment;

		protected override void RunAction()
		{
			var environment = MuitineEnvironment;
			if (Mode == PostInstallTaskMode.AfterVersionPick)
			{
				LogBegin(Lang.GetString("PreparingEnvironment"), 0);
				foreach (var directory in new[] { environment.SystemDirectory, environment.DownloadDirectory, environment.UserDirectory, environment.UserReportsDirectory, environment.QuerySettingsDirectory })
				{
					environment.CheckDirectory(directory);
					LogMessage(directory);
				}
				environment.LicenceManager.SaveLicenceInfo();
				LogEnd(Lang.GetString("PreparingEnvironment"));
			}
			else
			{
				var shortcuts = new ShortcutManager(environment) { Mode = ShortcutManagerMode.Create };
				AttachProgressEvents(shortcuts);
				shortcuts.Run();
			}
		}
	}
}
