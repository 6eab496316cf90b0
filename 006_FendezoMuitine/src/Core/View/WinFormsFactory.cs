/*
 * Supplies the Windows Forms side of the toolkit: shared function and metric objects, the user
 * interface, and helpers that tie task scheduling and synchronization to the UI thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// The Windows Forms toolkit.
	/// </summary>
	public class WinFormsFactory : Factory
	{
		private readonly UiFunctions functions = new WinFormsFunctions();
		private readonly UiMetrics metrics = new WinFormsMetrics();

		public override UiFunctions Functions { get { return functions; } }

		public override UiMetrics Metrics { get { return metrics; } }

		protected override UiUserInterface CreateUserInterface()
		{
			return new WinFormsUserInterface(this);
		}

		/// <summary>
		/// A scheduler that runs tasks on the UI thread, whatever thread asks for it.
		/// </summary>
		public override TaskScheduler GetTaskScheduler()
		{
			var uiContext = Klevas.Core.Application.UiSystem.Context;
			// When already on the UI context, or when no UI context is known, the current context
			// is captured directly.
			if (uiContext == null || uiContext == SynchronizationContext.Current)
				return TaskScheduler.FromCurrentSynchronizationContext();
			var previous = SynchronizationContext.Current;
			try
			{
				// FromCurrentSynchronizationContext captures only the current context, so the UI
				// context is made current for that one call, and the previous context is put back
				// even if the call throws.
				SynchronizationContext.SetSynchronizationContext(uiContext);
				return TaskScheduler.FromCurrentSynchronizationContext();
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		public override SynchronizationContext CreateSynchronizationContext()
		{
			return new WindowsFormsSynchronizationContext();
		}

		public override void ExecuteActionWithUiUpdate(Action dataAction, Action beforeUiAction, Action afterUiAction)
		{
			var form = Form.ActiveForm;
			// Layout of the active window, if there is one, is suspended while the actions run and
			// resumed in finally, so it resumes even when an action throws; if dataAction throws,
			// afterUiAction does not run.
			form?.SuspendLayout();
			try
			{
				beforeUiAction?.Invoke();
				dataAction();
				afterUiAction?.Invoke();
			}
			finally
			{
				form?.ResumeLayout(true);
			}
		}
	}
}
