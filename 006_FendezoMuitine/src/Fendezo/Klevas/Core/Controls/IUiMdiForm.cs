using System;
using System.Collections.Generic;
using System.Drawing;
using Fendezo.Klevas.Core.Menu;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A window holding child windows, with a ribbon and an information line.
	/// </summary>
	public interface IUiMdiForm : IUiForm
	{
		IUiRibbon Ribbon { get; }
		/// <summary>
		/// The quick access toolbar (the ribbon's row of commands outside the tabs).
		/// </summary>
		IUiToolbar Toolbar { get; }

		void SetMdiChild(IUiForm form);
		IUiForm GetActiveChildForm();
		IEnumerable<IUiForm> GetMdiChildren();
		/// <summary>
		/// The child window with that caption, or null.
		/// </summary>
		IUiForm GetChildFormByCaption(string caption);
		/// <summary>
		/// Gives a fresh menu each time the ribbon is built.
		/// </summary>
		Func<MenuDescriptorCore> MenuDescriptorGetter { get; set; }
		/// <summary>
		/// Builds the ribbon again from a fresh MenuDescriptorGetter().
		/// </summary>
		void RefreshMenu();
		/// <summary>
		/// Shows a line of information above the child windows; action, when given, runs when the
		/// line is clicked.
		/// </summary>
		void ShowInfoLine(InfoLineType type, string text, InfoLineBehaviour behaviour, Action action = null, Color? color = null, Color? backColor = null, Font font = null);
	}
}
