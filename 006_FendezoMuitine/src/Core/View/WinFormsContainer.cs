/*
 * Wraps a Windows Forms control that holds other UI controls and keeps the list of wrapped
 * children in step with the native child controls. Adding or removing through UiControls,
 * AddControl or RemoveControl goes through the collection's callbacks, which put the native
 * control into ClientControl or take it off. TrackControl and UntrackControl set isTracking, so a
 * subclass can list controls it already placed without adding them twice. The class also passes
 * edit mode down to every child, reports focus and tab order in terms of wrapped controls, and
 * forwards scrolling and layout calls to the native control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Wraps a Windows Forms control that holds other controls.
	/// </summary>
	public class WinFormsContainer<TControl> : WinFormsControl<TControl>, IUiContainer
		where TControl : Control
	{
		private readonly WinFormsItemCollection<IUiControl> uiControls;
		/// <summary>
		/// True only while TrackControl or UntrackControl changes the list; it tells the callbacks
		/// to leave the native controls alone.
		/// </summary>
		private bool isTracking;

		public WinFormsContainer(TControl control) : base(control)
		{
			// The two handlers are passed to the collection as its add and remove callbacks.
			uiControls = new WinFormsItemCollection<IUiControl>(OnControlAdded, OnControlRemoved);
		}

		/// <summary>
		/// The controls inside; adding to or removing from the list puts them on or takes them off
		/// the container.
		/// </summary>
		public IList<IUiControl> UiControls { get { return uiControls; } }

		public bool MustCreateDockedControls { get; set; }

		/// <summary>
		/// Lists a control the subclass has placed on its own.
		/// </summary>
		protected void TrackControl(IUiControl control)
		{
			isTracking = true;
			try
			{
				uiControls.Add(control);
			}
			finally
			{
				isTracking = false;
			}
		}

		protected void UntrackControl(IUiControl control)
		{
			isTracking = true;
			try
			{
				uiControls.Remove(control);
			}
			finally
			{
				isTracking = false;
			}
		}

		private void OnControlAdded(int index, IUiControl control)
		{
			if (isTracking)
				return;
			// A window is turned into a child control before it is added, because Windows Forms
			// refuses to put a top-level form inside another control.
			var native = (Control)control.NativeControl;
			var form = native as Form;
			if (form != null)
			{
				// A window put into a container becomes a borderless part of it (and holds no child
				// windows of its own).
				form.IsMdiContainer = false;
				form.TopLevel = false;
				form.FormBorderStyle = FormBorderStyle.None;
				if (form.Dock == DockStyle.None)
					form.Dock = DockStyle.Fill;
			}
			ClientControl.Controls.Add(native);
			if (form != null)
				form.Show();
			// Windows Forms docks controls from the back of the z-order to the front. Bringing the
			// new docked control to the front makes it docked last, into the space the others
			// leave.
			if (MustCreateDockedControls && native.Dock != DockStyle.None)
				native.BringToFront();
		}

		private void OnControlRemoved(IUiControl control)
		{
			if (isTracking)
				return;
			ClientControl.Controls.Remove((Control)control.NativeControl);
		}

		/// <summary>
		/// The Windows Forms control the added controls go into.
		/// </summary>
		protected virtual Control ClientControl { get { return Control; } }

		public virtual void AddControl(IUiControl control)
		{
			uiControls.Add(control);
		}

		public virtual void RemoveControl(IUiControl control)
		{
			uiControls.Remove(control);
		}

		public override void Clear()
		{
			uiControls.Clear();
		}

		public Size AutoScrollMinSize
		{
			// If the client control cannot scroll, this reports an empty size and ignores sets;
			// AutoScrollPosition and AutoScroll below follow the same rule.
			get { return (ClientControl as ScrollableControl)?.AutoScrollMinSize ?? Size.Empty; }
			set
			{
				var scrollable = ClientControl as ScrollableControl;
				if (scrollable != null)
					scrollable.AutoScrollMinSize = value;
			}
		}

		/// <summary>
		/// The scrolled position, positive (Windows Forms reads it negative and sets it positive).
		/// </summary>
		public Point AutoScrollPosition
		{
			get
			{
				var position = (ClientControl as ScrollableControl)?.AutoScrollPosition ?? Point.Empty;
				// For example, when the view is scrolled 120 pixels down, Windows Forms reports
				// (0, -120) and this returns (0, 120), the form a setter expects.
				return new Point(-position.X, -position.Y);
			}
			set
			{
				var scrollable = ClientControl as ScrollableControl;
				if (scrollable != null)
					scrollable.AutoScrollPosition = value;
			}
		}

		public void ScrollIntoView(IUiControl control)
		{
			var scrollable = ClientControl as ScrollableControl;
			var native = control?.NativeControl as Control;
			if (scrollable != null && native != null)
				scrollable.ScrollControlIntoView(native);
		}

		public virtual void Initialize()
		{
			Control.PerformLayout();
		}

		public List<IUiControl> GetIUiControls(bool recursive)
		{
			var result = new List<IUiControl>();
			foreach (var control in uiControls)
			{
				result.Add(control);
				var container = control as IUiContainer;
				if (recursive && container != null)
					result.AddRange(container.GetIUiControls(true));
			}
			return result;
		}

		public override void PerformEditModeChange()
		{
			base.PerformEditModeChange();
			foreach (var control in uiControls)
			{
				// Each child takes this container's mode and then applies it, so a nested
				// container passes the mode on down its own subtree.
				control.IsEditMode = IsEditMode;
				control.PerformEditModeChange();
			}
		}

		public IUiControl FocusedControl
		{
			get
			{
				Control focused = WinFormsWrappers.GetActiveControl(Control);
				// When the active control is the container itself, the focused control is looked
				// for among its direct children.
				if (focused == Control)
					focused = Control.Controls.Cast<Control>().FirstOrDefault(item => item.ContainsFocus);
				return GetWrapper(focused);
			}
		}

		public IUiControl FirstControl
		{
			get
			{
				// Walks the tab order forward from the start and skips controls that cannot take
				// focus, are not tab stops or have no wrapper; the result is null when none
				// qualifies.
				var next = Control.GetNextControl(null, true);
				while (next != null && !(next.CanSelect && next.TabStop && GetWrapper(next) != null))
					next = Control.GetNextControl(next, true);
				return next == null ? null : GetWrapper(next);
			}
		}

		public bool AutoScroll
		{
			get { return (ClientControl as ScrollableControl)?.AutoScroll ?? false; }
			set
			{
				var scrollable = ClientControl as ScrollableControl;
				if (scrollable != null)
					scrollable.AutoScroll = value;
			}
		}

		public virtual bool CaptionBarVisible { get; set; } = true;

		public void SuspendLayout()
		{
			Control.SuspendLayout();
		}

		public void ResumeLayout(bool performLayout = true)
		{
			Control.ResumeLayout(performLayout);
		}
	}
}
