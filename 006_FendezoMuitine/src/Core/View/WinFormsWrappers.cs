using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Finds the UI control made for a Windows Forms control, whatever wrapper type made it.
	/// </summary>
	public static class WinFormsWrappers
	{
		private static readonly ConditionalWeakTable<Control, IUiControl> wrappers = new ConditionalWeakTable<Control, IUiControl>();

		internal static readonly ToolTip ToolTip = new ToolTip();

		internal static readonly ErrorProvider ErrorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

		internal static void Register(Control control, IUiControl wrapper)
		{
			wrappers.Remove(control);
			wrappers.Add(control, wrapper);
		}

		/// <summary>
		/// The wrapper made for a Windows Forms control, or null.
		/// </summary>
		public static IUiControl Get(Control control)
		{
			IUiControl wrapper;
			return control != null && wrappers.TryGetValue(control, out wrapper) ? wrapper : null;
		}

		/// <summary>
		/// The control of the main window's active document window that has the focus, or null.
		/// </summary>
		internal static Control GetFocusedDocumentControl(Control control)
		{
			return GetActiveControl(control.FindForm()?.ActiveMdiChild);
		}

		/// <summary>
		/// The innermost active control of the control (itself when it has none active), or null.
		/// </summary>
		internal static Control GetActiveControl(Control control)
		{
			while (control is ContainerControl container && container.ActiveControl != null)
				control = container.ActiveControl;
			return control;
		}
	}
}
