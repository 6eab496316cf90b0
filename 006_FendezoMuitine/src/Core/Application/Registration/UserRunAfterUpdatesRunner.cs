using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// The connected user's part of the after-update tasks: the user's shortcuts are written again
	/// for the new version (existing ones are kept).
	/// </summary>
	public class UserRunAfterUpdatesRunner : SimpleDataTaskRunner
	{
		public UserRunAfterUpdatesRunner(MuitineEnvironment environment) : base(environment)
		{
		}

		protected override void RunAction()
		{
			var environment = (MuitineEnvironment)Environment;
			if (environment.UserManager == null) return;

			var shortcuts = new ShortcutManager(environment) { Mode = ShortcutManagerMode.AfterUpdate };
			AttachProgressEvents(shortcuts);
			shortcuts.Run();
		}
	}
}
