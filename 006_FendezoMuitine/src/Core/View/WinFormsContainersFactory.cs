/*
 * Maps each container kind of the UI toolkit to a Windows Forms control wrapped in WinFormsPanel,
 * WinFormsInputContainer or a similar wrapper; every property read builds a new control. Input
 * containers and table grids both rest on a TableLayoutPanel, and the two separator kinds differ
 * only in the gradient flag.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsContainersFactory : UiContainersFactory
	{
		/// <summary>
		/// The Panel kind uses WinFormsPanel's own DockPanel control instead of a plain Panel.
		/// </summary>
		public override IUiContainer Panel { get { return new WinFormsPanel(new WinFormsPanel.DockPanel()); } }

		public override IUiInputContainer InputContainer { get { return new WinFormsInputContainer(new TableLayoutPanel()); } }

		public override IUiSplitContainer SplitControl { get { return new WinFormsSplitContainer(new SplitContainer()); } }

		public override IUiGroupSeparator GradientGroupSeparator { get { return new WinFormsGroupSeparator(new Panel(), true); } }

		public override IUiGroupSeparator GroupSeparator { get { return new WinFormsGroupSeparator(new Panel(), false); } }

		public override IUiPageFrameControl PageFrame { get { return new WinFormsPageFrame(new TabControl()); } }

		public override IUiFocusContainer FocusContainer { get { return new WinFormsFocusContainer(new UserControl()); } }

		public override IUiFocusBorderContainer CustomBorderPanel { get { return new WinFormsPanel(new Panel { BorderStyle = BorderStyle.FixedSingle }); } }

		/// <summary>
		/// Right-to-left flow places the first command added at the right edge and later ones to
		/// its left.
		/// </summary>
		public override IUiContainer CommandsPanel { get { return new WinFormsPanel(new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft }); } }

		public override IUiEditContainer EditContainer { get { return new WinFormsPanel(new Panel()); } }

		public override IUiContainer BindablePanel { get { return new WinFormsPanel(new Panel()); } }

		public override IUiInputContainer TableLayoutGrid { get { return new WinFormsInputContainer(new TableLayoutPanel()); } }

		/// <summary>
		/// The panel of a window's data, filling the window above its commands.
		/// </summary>
		public override IUiContainer DataPanel { get { return new WinFormsPanel(new Panel { AutoScroll = true }) { UiDockStyle = UiDockStyle.Fill }; } }
	}
}
