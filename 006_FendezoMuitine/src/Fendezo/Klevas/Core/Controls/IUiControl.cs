using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A control on screen, whatever toolkit draws it.
	/// </summary>
	public interface IUiControl : IUiElement, IDisposable
	{
		string Name { get; set; }
		string Text { get; set; }
		bool Visible { get; set; }
		bool Enabled { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		Size Size { get; set; }
		Size ClientSize { get; set; }
		Size MinimumSize { get; set; }
		Size MaximumSize { get; set; }
		Point Location { get; set; }
		int Left { get; set; }
		int Top { get; set; }
		int Right { get; }
		int Bottom { get; }
		bool AutoSize { get; set; }
		Color BackColor { get; set; }
		Color ForeColor { get; set; }
		Font Font { get; set; }
		Image Image { get; set; }
		Image BackgroundImage { get; set; }
		bool TabStop { get; set; }
		int TabIndex { get; set; }
		object Tag { get; set; }
		string ToolTipText { get; set; }
		UiAnchorStyle UiAnchorStyle { get; set; }
		UiPadding UiPadding { get; set; }
		UiPadding UiMargin { get; set; }
		UiBorderStyle UiBorderStyle { get; set; }
		/// <summary>
		/// False shows the value without letting the user change it.
		/// </summary>
		bool IsEditMode { get; set; }
		bool Focused { get; }
		bool IsDisposed { get; }
		/// <summary>
		/// The control's bounds in screen coordinates.
		/// </summary>
		Rectangle ScreenRectangle { get; }
		/// <summary>
		/// The control's bounds in the client coordinates of its window.
		/// </summary>
		Rectangle RectangleToForm { get; }
		/// <summary>
		/// Text typed into the control is turned to upper case; controls without text ignore it.
		/// </summary>
		bool IsUpperCase { get; set; }
		/// <summary>
		/// The model (form, descriptor or model control) that made this control.
		/// </summary>
		object Model { get; set; }
		/// <summary>
		/// The toolkit's own control.
		/// </summary>
		object NativeControl { get; }

		event EventHandler Click;
		event EventHandler DoubleClick;
		event EventHandler Enter;
		event EventHandler Leave;
		event EventHandler TextChanged;
		event EventHandler SizeChanged;
		event EventHandler EnabledChanged;
		event EventHandler Disposed;
		/// <summary>
		/// Raised when the toolkit has made the control's window.
		/// </summary>
		event EventHandler HandleCreated;
		/// <summary>
		/// Raised with KeyPressedEventArgs when a key goes down in the control.
		/// </summary>
		event EventHandler KeyPressed;
		/// <summary>
		/// Raised with KeyPressedEventArgs when a key comes up in the control.
		/// </summary>
		event EventHandler KeyUpped;

		bool Focus();
		void SelectNext();
		void BringToFront();
		IUiControl GetParentControl();
		/// <summary>
		/// The outermost container (usually the form) holding this control.
		/// </summary>
		IUiContainer GetRootContainer();
		/// <summary>
		/// The size the control needs to show all of its content.
		/// </summary>
		Size GetDimensions();
		/// <summary>
		/// True when called from a thread other than the control's.
		/// </summary>
		bool InvokeRequired { get; }
		IAsyncResult BeginInvoke(Delegate method, params object[] args);
		object Invoke(Delegate method, params object[] args);
		void Refresh();
		/// <summary>
		/// Marks the control with the exception's message (and focuses it when asked).
		/// </summary>
		void SetError(Exception exception, bool focus = false);
		void ClearError();
		/// <summary>
		/// Shows the bound value again and repaints.
		/// </summary>
		void UpdateControl();
		/// <summary>
		/// Applies IsEditMode again; a container passes its own on to the controls inside.
		/// </summary>
		void PerformEditModeChange();
		/// <summary>
		/// Stops painting until ResumeDrawing; calls nest.
		/// </summary>
		void SuspendDrawing();
		/// <summary>
		/// Edit commands on the control's text (or value, for Clear).
		/// </summary>
		void SelectAll();
		void Clear();
		void Cut();
		void Copy();
		void Paste();
		void Undo();
		void ResumeDrawing(bool refresh = true);
	}
}
