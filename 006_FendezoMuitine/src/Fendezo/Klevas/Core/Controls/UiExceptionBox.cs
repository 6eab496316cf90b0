/*
 * Turns an exception into a short message text and a longer details text, then shows both in the
 * factory's warning form through UiSystem.Invoke.
 */
using System;
using System.Text;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Shows an exception: its messages, with the stack trace and any details below them.
	/// </summary>
	public static class UiExceptionBox
	{
		public static void Show(Exception exception, string details = null)
		{
			// An AggregateException that has an inner exception is flattened, and its first inner
			// exception is shown instead, so the title and messages come from that exception
			// rather than from the wrapper.
			if (exception is AggregateException && exception.InnerException != null)
				exception = ((AggregateException)exception).Flatten().InnerException;

			// The message text is the outer message followed by each inner message on its own
			// line, walking the whole InnerException chain.
			var text = new StringBuilder(exception.Message);
			for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
				text.AppendLine().Append(inner.Message);

			// The caller's details, if any, come first with a blank line after them, then
			// exception.ToString(), which holds the type, message and stack trace.
			var fullDetails = new StringBuilder();
			if (!string.IsNullOrEmpty(details))
				fullDetails.AppendLine(details).AppendLine();
			fullDetails.Append(exception.ToString());

			UiSystem.Invoke(() =>
			{
				// The using block disposes the form once UiShowDialog returns; that result is the
				// delegate's result and Show does not use it.
				using (var form = UiSystem.Instance.Factory.UserInterface.Forms.WarnBox)
				{
					form.Details = fullDetails.ToString();
					form.Initialize(text.ToString(), "\\?\\!&Ok", exception.GetType().Name, UiMessageBoxIcon.Error);
					return form.UiShowDialog();
				}
			});
		}
	}
}
