using System;
using System.ComponentModel;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A window.
	/// </summary>
	public interface IUiForm : IUiEditContainer
	{
		UiFormStyle UiFormStyle { get; set; }
		/// <summary>
		/// The window's title.
		/// </summary>
		string Caption { get; set; }
		/// <summary>
		/// When set, the form does not put the focus on its first control when shown.
		/// </summary>
		bool ForbidFocusFirstControl { get; set; }
		/// <summary>
		/// Set before closing by program to skip the form's close action (the accept or cancel
		/// handling of its model).
		/// </summary>
		bool CancelCloseAction { get; set; }
		bool ShowInTaskbar { get; set; }
		Icon Icon { get; set; }
		IntPtr Handle { get; }
		/// <summary>
		/// Size the form opens with when it has no saved size.
		/// </summary>
		Size InitialSize { get; set; }
		bool MaximizeBox { get; set; }
		bool MinimizeBox { get; set; }
		/// <summary>
		/// The form opens centred on the main window.
		/// </summary>
		bool AutoCenter { get; set; }
		/// <summary>
		/// The form grows to the size its controls need when it opens.
		/// </summary>
		bool AutoAdjustDimensions { get; set; }
		/// <summary>
		/// The form's place and size are saved when it closes and used when it opens again.
		/// </summary>
		bool IsSaveLocationMode { get; set; }
		IUiButtonControl UiAcceptButton { get; set; }
		IUiButtonControl UiCancelButton { get; set; }
		IUiFocusContainer ActiveUiFocusContainer { get; }
		/// <summary>
		/// 1 when the form was accepted, 2 when cancelled; 0 while it is open.
		/// </summary>
		int UiDialogResult { get; set; }
		bool IsMdiChild { get; }
		/// <summary>
		/// The form was closed by the user (its close box or keys), not by the program.
		/// </summary>
		bool IsClosedByUser { get; }
		/// <summary>
		/// The form is closing because the main window closes.
		/// </summary>
		bool IsMdiFormClosing { get; }

		event CancelEventHandler UiClosing;
		event EventHandler UiClosed;
		/// <summary>
		/// The same as UiClosed.
		/// </summary>
		event EventHandler Closed;
		event EventHandler UiLoad;
		event EventHandler UiShown;
		event EventHandler UiActivated;
		event EventHandler Resize;

		/// <summary>
		/// Places the form next to the rectangle (screen coordinates), below it when there is
		/// room, otherwise above it.
		/// </summary>
		void AdjustLocationByControlRectangle(Rectangle rectangle);
		void UiShow();
		/// <summary>
		/// Shows the form modal and returns its UiDialogResult.
		/// </summary>
		UiDialogResult UiShowDialog();
		void UiClose();

		/// <summary>
		/// Hides the form without closing it.
		/// </summary>
		void Hide();
		void Activate();
		/// <summary>
		/// Prints what the window shows, through its model.
		/// </summary>
		void Print();
	}
}
