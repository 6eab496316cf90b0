using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Wraps a Windows Forms control as a bindable UI control. The bound member is read with
	/// ReadValue/ShowValue and written back when the control is validated.
	/// </summary>
	public class WinFormsControl<TControl> : IUiBindableControl
		where TControl : Control
	{
		private object bindingObject;
		private string toolTipText;
		private UiDockStyle uiDockStyle;
		private UiAnchorStyle uiAnchorStyle;
		private UiBorderStyle uiBorderStyle;
		private Image image;
		private bool isEditMode = true;
		private int drawingSuspended;
		private bool isUpdatingBinding;
		private bool isDirty;
		private bool hasError;
		private bool visible = true;
		private EventArgs enterOnMouseDown;
		private EventArgs gotFocusOnMouseDown;

		public WinFormsControl(TControl control)
		{
			Control = control;
			WinFormsWrappers.Register(control, this);
			control.Click += (sender, e) => OnClick(e);
			control.DoubleClick += (sender, e) => DoubleClick?.Invoke(this, e);
			control.Enter += (sender, e) =>
			{
				if (WinFormsRibbon.IsSwitchingTab)
					return;
				// Mono's text box selects itself on its click, and the click's mouse-down selects it
				// again: a handler that moved the focus on got it back and ran twice. The click's Enter
				// and GotFocus are handed on at its MouseDown, once both have selected it (as Windows,
				// before MouseDown).
				if (IsClickedTextBox)
				{
					enterOnMouseDown = e;
					control.BeginInvoke(new Action(RaiseEnterOnMouseDown));
					return;
				}
				OnEnter();
				Enter?.Invoke(this, e);
			};
			// A control whose Enter, raised by its own click, opened a dialog and moved the focus on
			// gives the mouse back: Mono would send it every later click. A button gives it back
			// itself at its MouseUp, and clicks only while it holds it: in a form left without the
			// focus by a closed dialog (a certificate choice) its click was lost.
			control.MouseDown += (sender, e) =>
			{
				RaiseEnterOnMouseDown();
				if (control.CanSelect && !control.ContainsFocus && !(control is ButtonBase))
					control.Capture = false;
			};
			control.Leave += (sender, e) =>
			{
				if (!WinFormsRibbon.IsSwitchingTab)
					Leave?.Invoke(this, e);
			};
			control.TextChanged += (sender, e) => TextChanged?.Invoke(this, e);
			control.SizeChanged += (sender, e) => SizeChanged?.Invoke(this, e);
			control.EnabledChanged += (sender, e) => EnabledChanged?.Invoke(this, e);
			control.Disposed += (sender, e) => Disposed?.Invoke(this, e);
			control.GotFocus += (sender, e) =>
			{
				if (IsClickedTextBox)
				{
					gotFocusOnMouseDown = e;
					control.BeginInvoke(new Action(RaiseEnterOnMouseDown));
					return;
				}
				GotFocus?.Invoke(this, e);
			};
			control.HandleCreated += (sender, e) => HandleCreated?.Invoke(this, e);
			control.KeyDown += (sender, e) =>
			{
				if (e.KeyCode == Keys.Enter && SetNextFocusOnEnter)
				{
					SelectNext();
					e.Handled = e.SuppressKeyPress = true;
					return;
				}
				var args = new KeyPressedEventArgs((UiKeys)e.KeyData, e.KeyCode.ToString());
				KeyPressed?.Invoke(this, args);
				if (args.Handled)
					e.Handled = e.SuppressKeyPress = true;
			};
			control.KeyUp += (sender, e) =>
			{
				var args = new KeyPressedEventArgs((UiKeys)e.KeyData, e.KeyCode.ToString());
				KeyUpped?.Invoke(this, args);
				if (args.Handled)
					e.Handled = true;
			};
			control.Validating += (sender, e) =>
			{
				Validating?.Invoke(this, e);
				if (!e.Cancel && !Validate())
					e.Cancel = true;
			};
			control.Validated += (sender, e) => Validated?.Invoke(this, e);
		}

		/// <summary>
		/// The wrapper made for a Windows Forms control, or null.
		/// </summary>
		public static IUiControl GetWrapper(Control control)
		{
			return WinFormsWrappers.Get(control);
		}

		public TControl Control { get; private set; }

		public object NativeControl { get { return Control; } }

		public object Model { get; set; }

		public string Name { get { return Control.Name; } set { Control.Name = value; } }

		public virtual string Text { get { return Control.Text; } set { Control.Text = value; } }

		/// <summary>
		/// The visibility asked for; Windows Forms reports false for every control of a window not
		/// shown yet.
		/// </summary>
		public virtual bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				Control.Visible = value;
			}
		}

		public virtual bool Enabled { get { return Control.Enabled; } set { Control.Enabled = value; } }

		public virtual int Width { get { return Control.Width; } set { Control.Width = value; } }

		public int Height { get { return Control.Height; } set { Control.Height = value; } }

		public virtual Size Size { get { return Control.Size; } set { Control.Size = value; } }

		public Size ClientSize { get { return Control.ClientSize; } set { Control.ClientSize = value; } }

		public Size MinimumSize { get { return Control.MinimumSize; } set { Control.MinimumSize = value; } }

		public Size MaximumSize { get { return Control.MaximumSize; } set { Control.MaximumSize = value; } }

		public Point Location { get { return Control.Location; } set { Control.Location = value; } }

		public int Left { get { return Control.Left; } set { Control.Left = value; } }

		public int Top { get { return Control.Top; } set { Control.Top = value; } }

		public int Right { get { return Control.Right; } }

		public int Bottom { get { return Control.Bottom; } }

		public virtual bool AutoSize { get { return Control.AutoSize; } set { Control.AutoSize = value; } }

		/// <summary>
		/// Every control takes a see-through colour (document captions and check boxes are given
		/// Color.Transparent).
		/// </summary>
		public Color BackColor
		{
			get { return Control.BackColor; }
			set
			{
				if (value.A < 255)
					typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Control, new object[] { ControlStyles.SupportsTransparentBackColor, true });
				Control.BackColor = value;
			}
		}

		public Color ForeColor { get { return Control.ForeColor; } set { Control.ForeColor = value; } }

		public Font Font { get { return Control.Font; } set { Control.Font = value; } }

		public virtual Image Image
		{
			get { return image; }
			set
			{
				image = value;
				var property = Control.GetType().GetProperty("Image", typeof(Image));
				if (property != null && property.CanWrite)
					property.SetValue(Control, value, null);
			}
		}

		public Image BackgroundImage { get { return Control.BackgroundImage; } set { Control.BackgroundImage = value; } }

		public bool TabStop { get { return Control.TabStop; } set { Control.TabStop = value; } }

		public int TabIndex { get { return Control.TabIndex; } set { Control.TabIndex = value; } }

		public object Tag { get { return Control.Tag; } set { Control.Tag = value; } }

		public string ToolTipText
		{
			get { return toolTipText; }
			set
			{
				toolTipText = value;
				WinFormsWrappers.ToolTip.SetToolTip(Control, value);
			}
		}

		public UiDockStyle UiDockStyle
		{
			get { return uiDockStyle; }
			set
			{
				uiDockStyle = value;
				Control.Dock = WinFormsConvert.ToDockStyle(value);
			}
		}

		public virtual bool Resizable
		{
			get { return (Control.Anchor & AnchorStyles.Right) != 0 && (Control.Anchor & AnchorStyles.Left) != 0; }
			set
			{
				// A docked control follows its parent already; an anchor would take its dock away.
				if (Control.Dock != DockStyle.None)
					return;
				if (value)
					Control.Anchor |= AnchorStyles.Left | AnchorStyles.Right;
				else
					Control.Anchor &= ~AnchorStyles.Right;
			}
		}

		public UiAnchorStyle UiAnchorStyle
		{
			get { return uiAnchorStyle; }
			set
			{
				uiAnchorStyle = value;
				Control.Anchor = WinFormsConvert.ToAnchorStyles(value);
			}
		}

		public UiPadding UiPadding
		{
			get { return WinFormsConvert.ToUiPadding(Control.Padding, padding => Control.Padding = WinFormsConvert.ToPadding(padding)); }
			set { Control.Padding = WinFormsConvert.ToPadding(value); }
		}

		public UiPadding UiMargin
		{
			get { return WinFormsConvert.ToUiPadding(Control.Margin, margin => Control.Margin = WinFormsConvert.ToPadding(margin)); }
			set { Control.Margin = WinFormsConvert.ToPadding(value); }
		}

		public virtual UiBorderStyle UiBorderStyle
		{
			get { return uiBorderStyle; }
			set
			{
				uiBorderStyle = value;
				var property = Control.GetType().GetProperty("BorderStyle", typeof(BorderStyle));
				if (property != null && property.CanWrite)
					property.SetValue(Control, WinFormsConvert.ToBorderStyle(value), null);
			}
		}

		public bool Focused { get { return Control.ContainsFocus; } }

		public bool IsDisposed { get { return Control.IsDisposed; } }

		public Rectangle ScreenRectangle
		{
			get { return Control.Parent != null ? Control.Parent.RectangleToScreen(Control.Bounds) : Control.Bounds; }
		}

		public Rectangle RectangleToForm
		{
			get
			{
				var form = Control.FindForm();
				if (form == null || Control.Parent == null)
					return Control.Bounds;
				return form.RectangleToClient(Control.Parent.RectangleToScreen(Control.Bounds));
			}
		}

		public virtual bool IsUpperCase { get; set; }

		public event EventHandler Click;

		protected virtual void OnClick(EventArgs e)
		{
			Click?.Invoke(this, e);
		}

		public event EventHandler DoubleClick;
		public event EventHandler Enter;
		public event EventHandler Leave;
		public event EventHandler TextChanged;
		public event EventHandler SizeChanged;
		public event EventHandler EnabledChanged;
		public event EventHandler Disposed;
		public event EventHandler GotFocus;
		public event EventHandler HandleCreated;
		public event EventHandler KeyPressed;
		public event EventHandler KeyUpped;

		public virtual bool Focus()
		{
			// A control kept hidden by a focus container is shown before it takes the focus.
			for (var parent = Control.Parent; parent != null; parent = parent.Parent)
				(GetWrapper(parent) as WinFormsFocusContainer)?.ShowFocusControls(false);
			return Control.Focus();
		}

		public void SelectNext()
		{
			var form = Control.FindForm();
			// A container holding the focus goes on from its focused box, as Tab does (from the
			// container itself its own first box came next: a picker's input kept the focus).
			var active = WinFormsWrappers.GetActiveControl(form);
			if (form != null)
				form.SelectNextControl(active != null && Control.Contains(active) ? active : Control, true, true, true, true);
		}

		public void BringToFront()
		{
			Control.BringToFront();
		}

		public IUiControl GetParentControl()
		{
			for (var parent = Control.Parent; parent != null; parent = parent.Parent)
			{
				var wrapper = GetWrapper(parent);
				if (wrapper != null)
					return wrapper;
			}
			return null;
		}

		public IUiContainer GetRootContainer()
		{
			IUiContainer root = null;
			for (var parent = Control.Parent; parent != null; parent = parent.Parent)
			{
				var wrapper = GetWrapper(parent) as IUiContainer;
				if (wrapper != null)
					root = wrapper;
				// The root is the form the control is on: an MDI child's, not the main window.
				if (parent is Form)
					break;
			}
			return root ?? this as IUiContainer;
		}

		public virtual Size GetDimensions()
		{
			return Control.GetPreferredSize(Size.Empty);
		}

		public bool InvokeRequired { get { return Control.InvokeRequired; } }

		public IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			return Control.BeginInvoke(method, args);
		}

		public object Invoke(Delegate method, params object[] args)
		{
			return Control.Invoke(method, args);
		}

		public void Refresh()
		{
			Control.Refresh();
		}

		/// <summary>
		/// The file dialog filter given by SetMask.
		/// </summary>
		public string FileMask { get; private set; }

		public void SetMask(string mask)
		{
			FileMask = mask;
		}

		public void SelectAll()
		{
			(Control as TextBoxBase)?.SelectAll();
		}

		public virtual void Clear()
		{
			var textBox = Control as TextBoxBase;
			if (textBox != null)
			{
				if (!textBox.ReadOnly)
					textBox.Clear();
				return;
			}
			if (IsEditMode)
			{
				ShowValue(null);
				OnUserValueChanged();
			}
		}

		public void Cut()
		{
			(Control as TextBoxBase)?.Cut();
		}

		public void Copy()
		{
			(Control as TextBoxBase)?.Copy();
		}

		public void Paste()
		{
			(Control as TextBoxBase)?.Paste();
		}

		public void Undo()
		{
			(Control as TextBoxBase)?.Undo();
		}

		public void UpdateControl()
		{
			UpdateBinding();
			Control.Refresh();
		}

		public virtual void PerformEditModeChange()
		{
			OnEditModeChanged();
		}

		public void SuspendDrawing()
		{
			if (drawingSuspended++ == 0)
				Control.SuspendLayout();
		}

		public void ResumeDrawing(bool refresh = true)
		{
			if (drawingSuspended == 0 || --drawingSuspended > 0)
				return;
			Control.ResumeLayout(refresh);
			if (refresh)
				Control.Invalidate(true);
		}

		public void Dispose()
		{
			Control.Dispose();
		}

		// Binding

		public object BindingObject { get { return bindingObject; } }

		public string BindingMember { get; private set; }

		public Func<object, object> BindingObjectGetter { get; set; }

		public virtual string Caption { get; set; }

		public virtual int MaxLength { get; set; }

		public virtual bool ReadOnly
		{
			get { return !isEditMode; }
			set { IsEditMode = !value; }
		}

		public virtual bool IsEditMode
		{
			get { return isEditMode; }
			set
			{
				isEditMode = value;
				OnEditModeChanged();
			}
		}

		public bool LetEmptyValue { get; set; }

		public bool SetNextFocusOnEnter { get; set; }

		public bool SelectOnEntry { get; set; }

		public event ValueChangedDelegate ValueChangedEvent;
		public event EventHandler ValueChangedBeforeValidation;
		public event EventHandler ValueChanged;
		public event CancelEventHandler Validating;
		public event EventHandler Validated;

		/// <summary>
		/// The value the control shows, in the bound member's type when there is one.
		/// </summary>
		public object Value
		{
			get { return ReadValue(); }
			set { ShowValue(value); }
		}

		public object BindValue
		{
			get { return Value; }
			set { Value = value; }
		}

		public void SetBinding(object bindingObject, string bindingMember)
		{
			this.bindingObject = bindingObject;
			BindingMember = bindingMember;
			UpdateBinding();
		}

		public void UpdateBinding()
		{
			var member = GetBoundProperty();
			if (member == null)
				return;
			isUpdatingBinding = true;
			try
			{
				ShowValue(member.GetValue(BindingObject, null));
				isDirty = false;
				ClearError();
			}
			finally
			{
				isUpdatingBinding = false;
			}
		}

		public void ResetBinding(object dataSource = null)
		{
			if (dataSource != null)
				bindingObject = BindingObjectGetter != null ? BindingObjectGetter(dataSource) : dataSource;
			UpdateBinding();
		}

		public void WriteBinding()
		{
			WriteBinding(false);
		}

		/// <summary>
		/// Writes the shown value into the bound member; the value change events follow a change (a
		/// picker left as it was writes its value, or its empty text over none, again), or any write
		/// when announced (a picked record, written before).
		/// </summary>
		protected void WriteBinding(bool announce)
		{
			var member = GetBoundProperty();
			if (member == null || !member.CanWrite)
				return;
			object value = ConvertValue(ReadValue(), member.PropertyType);
			announce = announce || !Equals(member.GetValue(BindingObject, null) ?? "", value ?? "");
			member.SetValue(BindingObject, value, null);
			isDirty = false;
			if (!announce)
				return;
			ValueChanged?.Invoke(this, EventArgs.Empty);
			ValueChangedEvent?.Invoke(this);
		}

		public bool Validate()
		{
			if (!isEditMode || !isDirty)
				return true;
			if (GetBoundProperty() == null)
			{
				// Without a binding the user's change is only announced.
				isDirty = false;
				ValueChanged?.Invoke(this, EventArgs.Empty);
				ValueChangedEvent?.Invoke(this);
				return true;
			}
			try
			{
				WriteBinding();
				ClearError();
				return true;
			}
			catch (Exception ex)
			{
				var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
				SetError(inner, false);
				return false;
			}
		}

		public void SetError(Exception exception, bool focus)
		{
			hasError = true;
			WinFormsWrappers.ErrorProvider.SetError(Control, exception?.Message ?? "");
			if (focus)
				Control.Focus();
		}

		/// <summary>
		/// Clears only an error that was set: Mono puts the error icon's window into the parent on any
		/// SetError, where it takes a cell of a table layout.
		/// </summary>
		public void ClearError()
		{
			if (!hasError)
				return;
			hasError = false;
			WinFormsWrappers.ErrorProvider.SetError(Control, "");
		}

		/// <summary>
		/// Called by the subclass when the user changed the shown value.
		/// </summary>
		protected void OnUserValueChanged()
		{
			if (isUpdatingBinding)
				return;
			isDirty = true;
			ValueChangedBeforeValidation?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnEnter()
		{
		}

		private bool IsClickedTextBox => Control is TextBox && MouseButtons.Left == System.Windows.Forms.Control.MouseButtons
			&& Control.ClientRectangle.Contains(Control.PointToClient(System.Windows.Forms.Control.MousePosition));

		private void RaiseEnterOnMouseDown()
		{
			var e = enterOnMouseDown;
			var focus = gotFocusOnMouseDown;
			enterOnMouseDown = null;
			gotFocusOnMouseDown = null;
			if (e != null)
			{
				OnEnter();
				Enter?.Invoke(this, e);
			}
			if (focus != null)
				GotFocus?.Invoke(this, focus);
		}

		protected virtual void OnEditModeChanged()
		{
		}

		/// <summary>
		/// The value shown; the text by default.
		/// </summary>
		protected virtual object ReadValue()
		{
			return Control.Text;
		}

		protected virtual void ShowValue(object value)
		{
			Control.Text = value == null ? "" : Convert.ToString(value);
		}

		protected PropertyInfo GetBoundProperty()
		{
			var source = BindingObject;
			if (source == null || string.IsNullOrEmpty(BindingMember))
				return null;
			return source.GetType().GetProperty(BindingMember);
		}

		protected Type GetBoundType()
		{
			return GetBoundProperty()?.PropertyType;
		}

		protected object ConvertValue(object value, Type type)
		{
			if (value == null)
				return null;
			var text = value as string;
			var underlying = Nullable.GetUnderlyingType(type);
			if (text != null && type != typeof(string) && type != typeof(object))
			{
				if (string.IsNullOrWhiteSpace(text))
					return underlying != null || !type.IsValueType ? null : Activator.CreateInstance(type);
			}
			else if (text != null && type == typeof(string) && text.Length == 0 && LetEmptyValue)
				return null;
			var target = underlying ?? type;
			if (target.IsInstanceOfType(value) || target == typeof(object))
				return value;
			if (target.IsEnum)
				return text != null ? Enum.Parse(target, text) : Enum.ToObject(target, value);
			return Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
		}
	}
}
