using System;
using System.Threading;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ProgressForm;

namespace Fendezo.Klevas.Core.Application
{
	/// <summary>
	/// The running user interface: its factory, its UI thread's context, the main window and the
	/// ways to open windows and messages from anywhere.
	/// </summary>
	public class UiSystem
	{
		private UiSystem(Factory factory)
		{
			Factory = factory;
			WindowsManager = new UiWindowsManager();
		}

		private static int uiThreadId;

		public static UiSystem Instance { get; private set; }

		/// <summary>
		/// True on the thread the user interface runs on.
		/// </summary>
		internal static bool IsUiThread
		{
			get { return Thread.CurrentThread.ManagedThreadId == uiThreadId; }
		}

		/// <summary>
		/// Runs the function on the UI thread, waiting for its result when called from another
		/// thread.
		/// </summary>
		internal static T Invoke<T>(Func<T> function)
		{
			if (Context == null || IsUiThread)
				return function();
			T result = default(T);
			Exception error = null;
			Context.Send(state =>
			{
				try
				{
					result = function();
				}
				catch (Exception ex)
				{
					error = ex;
				}
			}, null);
			if (error != null)
				throw error;
			return result;
		}

		public static bool IsInitialized { get { return Instance != null; } }

		/// <summary>
		/// The UI thread's context; set by Initialize, which must run on the UI thread.
		/// </summary>
		public static SynchronizationContext Context { get; private set; }

		public static IUiMdiForm MainForm { get; set; }

		private static int dialogDepth;
		private static bool closeAfterDialogs;

		/// <summary>
		/// Set when the program is to close without asking about open work.
		/// </summary>
		public static bool PerformHardClose { get; set; }

		public Factory Factory { get; private set; }

		public UiWindowsManager WindowsManager { get; private set; }

		/// <summary>
		/// Starts the user interface on the calling thread with the given factory.
		/// </summary>
		public static void Initialize(Factory factory)
		{
			Instance = new UiSystem(factory);
			uiThreadId = Thread.CurrentThread.ManagedThreadId;
			if (SynchronizationContext.Current == null)
				SynchronizationContext.SetSynchronizationContext(factory.CreateSynchronizationContext());
			Context = SynchronizationContext.Current;
		}

		/// <summary>
		/// Queues the action on the UI thread; it runs after the current UI work returns (or at
		/// once when the UI thread waits for the task). A failure is shown and ends the task.
		/// </summary>
		public static Task StartNew(Action action)
		{
			return ShowFailure(Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, Instance.Factory.GetTaskScheduler()));
		}

		/// <summary>
		/// Queues the asynchronous function on the UI thread; the task ends when the function's
		/// task does.
		/// </summary>
		public static Task StartNew(Func<Task> function)
		{
			return ShowFailure(Task.Factory.StartNew(function, CancellationToken.None, TaskCreationOptions.None, Instance.Factory.GetTaskScheduler()).Unwrap());
		}

		private static Task ShowFailure(Task task)
		{
			task.ContinueWith(done => ShowException(done.Exception.InnerException ?? done.Exception),
				CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, Instance.Factory.GetTaskScheduler());
			return task;
		}

		/// <summary>
		/// Runs work off the UI thread between two steps on the UI thread: before runs first, then
		/// work, then after with work's result. Exceptions are shown.
		/// </summary>
		public static void ExecuteAsync<T>(Action before, Func<T> work, Action<T> after)
		{
			try
			{
				before();
			}
			catch (Exception ex)
			{
				ShowException(ex);
				return;
			}
			Task.Factory.StartNew(work).ContinueWith(task =>
			{
				if (task.IsFaulted)
					ShowException(task.Exception.InnerException ?? task.Exception);
				else
				{
					try
					{
						after(task.Result);
					}
					catch (Exception ex)
					{
						ShowException(ex);
					}
				}
			}, Instance.Factory.GetTaskScheduler());
		}

		/// <summary>
		/// Builds the form and shows it modal; returns its result (1 accepted, 2 cancelled).
		/// </summary>
		public static UiDialogResult ShowDialog(Func<IUiControl> formGetter)
		{
			IUiForm form = formGetter() as IUiForm;
			if (form == null)
				return UiDialogResult.Cancel;
			dialogDepth++;
			try
			{
				using (form)
				{
					return form.UiShowDialog();
				}
			}
			finally
			{
				dialogDepth--;
				if (dialogDepth == 0 && closeAfterDialogs)
				{
					closeAfterDialogs = false;
					Close();
				}
			}
		}

		// Styles of windows that float above the main window instead of opening inside it.
		private const UiFormStyle FloatingStyles = UiFormStyle.Dialog | UiFormStyle.Modal | UiFormStyle.Popup | UiFormStyle.PopupWindow
			| UiFormStyle.ToolWindow | UiFormStyle.Tool | UiFormStyle.Toolbox | UiFormStyle.Floating | UiFormStyle.AlwaysOnTop
			| UiFormStyle.FixedDialog | UiFormStyle.FlatBorderDialog | UiFormStyle.DialogForm | UiFormStyle.ModalDialog
			| UiFormStyle.DialogFormStyle | UiFormStyle.ToolbarWithNoResizeStayTop | UiFormStyle.ModalSizableToolWindow;

		/// <summary>
		/// Builds the form and shows it without waiting: inside the main window, or above it when
		/// the form's style is a dialog, popup or tool window (or there is no main window).
		/// </summary>
		public static void ShowForm(Func<IUiControl> formGetter)
		{
			IUiForm form = formGetter() as IUiForm;
			if (form == null)
				return;
			if (MainForm != null && (form.UiFormStyle & FloatingStyles) == 0)
				MainForm.SetMdiChild(form);
			form.UiShow();
		}

		/// <summary>
		/// Runs the task in a progress window and returns when the window is closed.
		/// closeOnFinish makes the window close as soon as the task has ended. The failure of a
		/// runner that throws is thrown on to the caller, unless the window was left open with it.
		/// </summary>
		public static void RunDataTaskForm(DataTaskEventArgs args, bool closeOnFinish = false)
		{
			if (closeOnFinish)
				args.CloseAfterRun = true;
			ShowDialog(() =>
			{
				var form = new ProgressUiModelForm(args);
				form.Initialize(Instance.Factory);
				return (IUiForm)form.GetControl();
			});
			var runner = args.Runner;
			if (runner != null && runner.IsError && runner.ThrowsException && runner.Exception != null && !args.LeaveOpenAfterException)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(runner.Exception).Throw();
		}

		public static UiDialogResult ShowWarning(string text, string buttons, string caption, UiMessageBoxIcon icon = UiMessageBoxIcon.Warning, bool playSound = true)
		{
			return UiWarnBox.Show(text, buttons, caption, icon, playSound);
		}

		public static void ShowException(Exception exception, string details = null)
		{
			UiExceptionBox.Show(exception, details);
		}

		/// <summary>
		/// Closes the main window, which ends the program; asked from an open dialog (which keeps
		/// the main window from closing), once the dialogs have ended.
		/// </summary>
		public static void Close()
		{
			if (dialogDepth > 0)
			{
				closeAfterDialogs = true;
				return;
			}
			if (MainForm != null)
				MainForm.UiClose();
		}

		/// <summary>
		/// Opens the address in the desktop's browser, or a file or folder with the desktop's program
		/// for it; Mono's shell finds no opener for either, so there the desktop's (xdg-open) opens it.
		/// </summary>
		public static void OpenAddress(string address)
		{
			try
			{
				System.Diagnostics.Process.Start(address);
			}
			catch (System.ComponentModel.Win32Exception) when (Type.GetType("Mono.Runtime") != null)
			{
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", address) { UseShellExecute = false });
			}
		}
	}
}
