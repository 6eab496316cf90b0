using System;
using System.Threading;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Creates the controls the descriptors and controllers lay out; each toolkit gives its own
	/// subclass.
	/// </summary>
	public abstract class Factory : FactoryBase
	{
		private UiUserInterface userInterface;

		public UiUserInterface UserInterface
		{
			get { return userInterface ?? (userInterface = CreateUserInterface()); }
		}

		public abstract UiFunctions Functions { get; }

		public abstract UiMetrics Metrics { get; }

		protected abstract UiUserInterface CreateUserInterface();

		/// <summary>
		/// The scheduler of the UI thread, for continuations that touch controls.
		/// </summary>
		public abstract TaskScheduler GetTaskScheduler();

		/// <summary>
		/// The context that runs posted work on the toolkit's UI thread.
		/// </summary>
		public abstract SynchronizationContext CreateSynchronizationContext();

		/// <summary>
		/// Runs beforeUiAction, then the change to the data, then afterUiAction, with the screen's
		/// layout held until all three are done.
		/// </summary>
		public abstract void ExecuteActionWithUiUpdate(Action dataAction, Action beforeUiAction, Action afterUiAction);
	}
}
