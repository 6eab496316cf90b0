using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Shows its plain controls until it gets the focus; then it shows the focus controls instead,
	/// at the edit-mode size and above its neighbours, until the focus leaves it.
	/// </summary>
	public class WinFormsFocusContainer : WinFormsContainer<UserControl>, IUiFocusContainer
	{
		private readonly List<IUiControl> focusControls = new List<IUiControl>();
		private Size previewSize;
		private bool isEditShown;

		public WinFormsFocusContainer(UserControl control) : base(control)
		{
			control.TabStop = true;
			control.Enter += (sender, e) => ShowFocusControls(true);
			control.Leave += (sender, e) => HideFocusControl();
		}

		public int HeightOfEditMode { get; set; }

		public int WidthOfEditMode { get; set; }

		public override void AddControl(IUiControl control)
		{
			base.AddControl(control);
			((Control)control.NativeControl).TabStop = false;
		}

		public void AddFocusControl(IUiControl control)
		{
			focusControls.Add(control);
			TrackControl(control);
			var native = (Control)control.NativeControl;
			control.Visible = isEditShown;
			native.TabIndex = focusControls.Count;
			Control.Controls.Add(native);
		}

		/// <summary>
		/// Shows the focus controls; focusFirst puts the focus on the first of them.
		/// </summary>
		internal void ShowFocusControls(bool focusFirst)
		{
			if (isEditShown || focusControls.Count == 0)
				return;
			isEditShown = true;
			previewSize = Control.Size;
			Control.SuspendLayout();
			foreach (var control in UiControls.Except(focusControls))
				control.Visible = false;
			foreach (var control in focusControls)
				control.Visible = true;
			Control.Size = new Size(WidthOfEditMode > 0 ? WidthOfEditMode : Control.Width, HeightOfEditMode > 0 ? HeightOfEditMode : Control.Height);
			Control.ResumeLayout(true);
			Control.BringToFront();
			if (focusFirst && !focusControls.Any(control => control.Focused))
				((Control)focusControls.First(control => control.Visible && control.Enabled).NativeControl).Focus();
		}

		public void HideFocusControl()
		{
			if (!isEditShown)
				return;
			isEditShown = false;
			Control.SuspendLayout();
			foreach (var control in focusControls)
				control.Visible = false;
			foreach (var control in UiControls.Except(focusControls))
				control.Visible = true;
			Control.Size = previewSize;
			Control.ResumeLayout(true);
		}
	}
}
