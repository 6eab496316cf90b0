using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A window; UiFormStyle decides its border and boxes.
	/// </summary>
	public class WinFormsForm : WinFormsContainer<Form>, IUiForm, IUiWindow
	{
		private UiFormStyle uiFormStyle;
		private IUiButtonControl uiAcceptButton;
		private IUiButtonControl uiCancelButton;
		private bool isClosingByProgram;
		// Places of the forms kept with IsSaveLocationMode, for the time the program runs.
		private static readonly Dictionary<string, Rectangle> savedBounds = new Dictionary<string, Rectangle>();

		public WinFormsForm() : this(new Form())
		{
		}

		public WinFormsForm(Form form) : base(form)
		{
			form.StartPosition = FormStartPosition.CenterParent;
			form.KeyPreview = true;
			IsSaveLocationMode = true;
			AutoAdjustDimensions = true;
			form.FormClosing += (sender, e) =>
			{
				IsClosedByUser = e.CloseReason == CloseReason.UserClosing && !isClosingByProgram;
				IsMdiFormClosing = e.CloseReason == CloseReason.MdiFormClosing;
				// A box's check holds no window: Mono checks every box of a closing window and starts
				// its closing cancelled when one fails (a code not in its list kept a BD open).
				var args = new CancelEventArgs();
				UiClosing?.Invoke(this, args);
				e.Cancel = args.Cancel;
			};
			form.FormClosed += (sender, e) =>
			{
				if (IsSaveLocationMode && form.WindowState == FormWindowState.Normal)
					savedBounds[LocationKey] = form.Bounds;
				UiClosed?.Invoke(this, e);
				Closed?.Invoke(this, e);
			};
			form.Load += (sender, e) =>
			{
				if (InitialSize != Size.Empty)
					form.Size = InitialSize;
				if ((Model as UiModelForm)?.InitialMaximized == true)
					form.WindowState = FormWindowState.Maximized;
				// The model asks its size and place first (UiModelForm.SetStyle), so that the size
				// asked is then fitted to the contents and the screen.
				UiLoad?.Invoke(this, e);
				if (AutoAdjustDimensions)
					GrowToContents(form);
				Rectangle saved;
				if (IsSaveLocationMode && savedBounds.TryGetValue(LocationKey, out saved))
				{
					form.StartPosition = FormStartPosition.Manual;
					form.Bounds = saved;
				}
				else if (AutoCenter && !form.IsMdiChild && form.TopLevel)
					CenterOn(form.Owner ?? UiSystem.MainForm?.NativeControl as Form);
			};
			form.Shown += (sender, e) =>
			{
				// A form placed before it grew is moved back within the screen.
				var area = Screen.FromControl(form).WorkingArea;
				var inside = new Point(Math.Max(area.Left, Math.Min(form.Left, area.Right - form.Width)), Math.Max(area.Top, Math.Min(form.Top, area.Bottom - form.Height)));
				if (!form.IsMdiChild && form.TopLevel && form.WindowState == FormWindowState.Normal && inside != form.Location)
					form.Location = inside;
				if (ForbidFocusFirstControl)
					form.ActiveControl = null;
				else if (!form.ContainsFocus)
					FirstControl?.Focus();
				UiShown?.Invoke(this, e);
			};
			form.Activated += (sender, e) => UiActivated?.Invoke(this, e);
			form.Resize += (sender, e) => Resize?.Invoke(this, e);
		}

		/// <summary>
		/// Grows the form (never shrinks it) to what its controls need, within the screen (a child
		/// window within its main window); a shown form is moved back inside.
		/// </summary>
		public static void GrowToContents(Form form)
		{
			var area = form.IsMdiChild && form.Parent != null ? form.Parent.ClientRectangle : Screen.FromControl(form).WorkingArea;
			var needed = Size.Subtract(form.Size, form.ClientSize) + WinFormsPanel.NeededSize(form);
			form.Size = new Size(Math.Min(area.Width, Math.Max(form.Width, needed.Width)), Math.Min(area.Height, Math.Max(form.Height, needed.Height)));
			if (form.Visible)
				form.Location = new Point(Math.Max(area.Left, Math.Min(form.Left, area.Right - form.Width)), Math.Max(area.Top, Math.Min(form.Top, area.Bottom - form.Height)));
		}

		public UiFormStyle UiFormStyle
		{
			get { return uiFormStyle; }
			set
			{
				uiFormStyle = value;
				ApplyFormStyle();
			}
		}

		private void ApplyFormStyle()
		{
			const UiFormStyle dialogStyles = UiFormStyle.Dialog | UiFormStyle.Modal | UiFormStyle.FixedDialog | UiFormStyle.FlatBorderDialog
				| UiFormStyle.DialogForm | UiFormStyle.ModalDialog | UiFormStyle.DialogFormStyle | UiFormStyle.NotResizeable | UiFormStyle.Fixed
				| UiFormStyle.MinimalNotSizable;
			const UiFormStyle toolStyles = UiFormStyle.ToolWindow | UiFormStyle.Tool | UiFormStyle.Toolbox | UiFormStyle.ModalSizableToolWindow;
			if ((uiFormStyle & UiFormStyle.Frameless) != 0)
				Control.FormBorderStyle = FormBorderStyle.None;
			else if ((uiFormStyle & toolStyles) != 0)
				Control.FormBorderStyle = (uiFormStyle & UiFormStyle.ModalSizableToolWindow) != 0 ? FormBorderStyle.SizableToolWindow : FormBorderStyle.FixedToolWindow;
			else if ((uiFormStyle & dialogStyles) != 0)
				Control.FormBorderStyle = FormBorderStyle.FixedDialog;
			else
				Control.FormBorderStyle = FormBorderStyle.Sizable;
			if ((uiFormStyle & (dialogStyles | UiFormStyle.NoMaximizeBox)) != 0)
			{
				Control.MaximizeBox = false;
				Control.MinimizeBox = (uiFormStyle & UiFormStyle.MinimizingFixedDialog) != 0;
			}
			Control.TopMost = (uiFormStyle & (UiFormStyle.AlwaysOnTop | UiFormStyle.ToolbarWithNoResizeStayTop)) != 0;
			if ((uiFormStyle & (UiFormStyle.MdiMainWindow | UiFormStyle.MDI)) != 0)
				Control.IsMdiContainer = true;
		}

		public string Caption { get { return Control.Text; } set { Control.Text = value; } }

		/// <summary>
		/// A window's border: None, a fixed (single or 3D) border, or Normal for a sizable one.
		/// </summary>
		public override UiBorderStyle UiBorderStyle
		{
			get { return base.UiBorderStyle; }
			set
			{
				base.UiBorderStyle = value;
				switch (value)
				{
					case UiBorderStyle.None:
						Control.FormBorderStyle = FormBorderStyle.None;
						break;
					case UiBorderStyle.Normal:
						Control.FormBorderStyle = FormBorderStyle.Sizable;
						break;
					case UiBorderStyle.Fixed3D:
					case UiBorderStyle.Etched:
						Control.FormBorderStyle = FormBorderStyle.Fixed3D;
						break;
					default:
						Control.FormBorderStyle = FormBorderStyle.FixedSingle;
						break;
				}
			}
		}

		/// <summary>
		/// A window is visible while it is shown.
		/// </summary>
		public override bool Visible
		{
			get { return Control.Visible; }
			set { Control.Visible = value; }
		}

		public bool ForbidFocusFirstControl { get; set; }

		public bool CancelCloseAction { get; set; }

		public event Action SaveEvent;

		public void PerformSave()
		{
			SaveEvent?.Invoke();
		}

		public bool ShowInTaskbar { get { return Control.ShowInTaskbar; } set { Control.ShowInTaskbar = value; } }

		public Icon Icon { get { return Control.Icon; } set { Control.Icon = value; } }

		public IntPtr Handle { get { return Control.Handle; } }

		public Size InitialSize { get; set; }

		public bool MaximizeBox { get { return Control.MaximizeBox; } set { Control.MaximizeBox = value; } }

		public bool MinimizeBox { get { return Control.MinimizeBox; } set { Control.MinimizeBox = value; } }

		public override bool Resizable
		{
			get { return Control.FormBorderStyle == FormBorderStyle.Sizable || Control.FormBorderStyle == FormBorderStyle.SizableToolWindow; }
			set { Control.FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog; }
		}

		public bool AutoCenter { get; set; }

		public bool AutoAdjustDimensions { get; set; }

		public bool IsSaveLocationMode { get; set; }

		public override bool CaptionBarVisible
		{
			get { return Control.ControlBox; }
			set
			{
				Control.ControlBox = value;
				if (!value)
					Control.Text = "";
			}
		}

		public IUiButtonControl UiAcceptButton
		{
			get { return uiAcceptButton; }
			set
			{
				uiAcceptButton = value;
				Control.AcceptButton = value?.NativeControl as IButtonControl;
			}
		}

		public IUiButtonControl UiCancelButton
		{
			get { return uiCancelButton; }
			set
			{
				uiCancelButton = value;
				Control.CancelButton = value?.NativeControl as IButtonControl;
			}
		}

		public IUiFocusContainer ActiveUiFocusContainer
		{
			get
			{
				for (var control = Control.ActiveControl; control != null; control = control.Parent)
				{
					var container = GetWrapper(control) as IUiFocusContainer;
					if (container != null)
						return container;
				}
				return null;
			}
		}

		public int UiDialogResult { get; set; }

		public bool IsMdiChild { get { return Control.IsMdiChild; } }

		public bool IsClosedByUser { get; private set; }

		public bool IsMdiFormClosing { get; private set; }

		public event CancelEventHandler UiClosing;
		public event EventHandler UiClosed;
		public event EventHandler Closed;
		public event EventHandler UiLoad;
		public event EventHandler UiShown;
		public event EventHandler UiActivated;
		public event EventHandler Resize;

		private string LocationKey
		{
			// One edit form serves the rows of many tables: each kind of row keeps its own place.
			get { return Model == null ? Control.Text : Model.GetType().FullName + (Model as UiModelForm)?.Controller?.OrmDataRow?.GetType().FullName; }
		}

		private void CenterOn(Form owner)
		{
			var area = owner != null && owner != Control && owner.Visible && owner.WindowState != FormWindowState.Minimized
				? owner.Bounds : Screen.FromControl(Control).WorkingArea;
			Control.StartPosition = FormStartPosition.Manual;
			Control.Location = new Point(area.Left + Math.Max(0, (area.Width - Control.Width) / 2), area.Top + Math.Max(0, (area.Height - Control.Height) / 2));
		}

		public void AdjustLocationByControlRectangle(Rectangle rectangle)
		{
			Control.StartPosition = FormStartPosition.Manual;
			var screen = Screen.FromRectangle(rectangle).WorkingArea;
			var top = rectangle.Bottom + Control.Height <= screen.Bottom ? rectangle.Bottom : Math.Max(screen.Top, rectangle.Top - Control.Height);
			var left = Math.Max(screen.Left, Math.Min(rectangle.Left, screen.Right - Control.Width));
			Control.Location = new Point(left, top);
		}

		/// <summary>
		/// Shows the form without waiting; a top-level form is owned by the main window. The control
		/// that had the keyboard gets it back when the form closes, as after UiShowDialog.
		/// </summary>
		public void UiShow()
		{
			var owner = UiSystem.MainForm?.NativeControl as Form;
			var focused = System.Windows.Forms.Application.OpenForms.Cast<Form>().Select(FocusedControl).FirstOrDefault(item => item != null);
			if (focused != null)
				Control.FormClosed += (sender, e) => { if (!focused.IsDisposed) focused.Focus(); };
			if (Control.MdiParent == null && Control.TopLevel && owner != null && owner != Control && owner.Visible)
				Control.Show(owner);
			else
				Control.Show();
		}

		public Klevas.Core.Controls.UiDialogResult UiShowDialog()
		{
			// A dialog opened from a dialog (progress, message) belongs to it, so closing it gives
			// the keyboard back to that dialog rather than to the main window it keeps disabled.
			var owner = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible && form != Control)
				?? UiSystem.MainForm?.NativeControl as Form;
			var focused = System.Windows.Forms.Application.OpenForms.Cast<Form>().Select(FocusedControl).FirstOrDefault(item => item != null);
			var result = owner != null && owner != Control && owner.Visible ? Control.ShowDialog(owner) : Control.ShowDialog();
			// The control that had the keyboard gets it back (else the owner): Mono's X11 driver gives
			// it back only through a window manager, so without one the keys of the window went nowhere.
			if (focused != null && !focused.IsDisposed)
				focused.Focus();
			else if (owner != null && owner != Control && owner.Visible)
				(owner.ActiveControl ?? owner).Focus();
			if (UiDialogResult == 0)
				UiDialogResult = (Klevas.Core.Controls.UiDialogResult)result;
			return new Klevas.Core.Controls.UiDialogResult(UiDialogResult);
		}

		/// <summary>
		/// The form's innermost active control, when it has the focus.
		/// </summary>
		private static Control FocusedControl(Form form)
		{
			Control control = WinFormsWrappers.GetActiveControl(form);
			return control.Focused ? control : null;
		}

		public void Hide()
		{
			Control.Hide();
		}

		public void UiClose()
		{
			isClosingByProgram = true;
			try
			{
				Control.Close();
			}
			finally
			{
				isClosingByProgram = false;
			}
		}

		public void Activate()
		{
			Control.Activate();
		}

		public void Print()
		{
			(Model as UiModelForm)?.Print();
		}
	}
}
