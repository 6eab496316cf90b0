/*
 * Abstract source of the panels, splitters, page frames and group separators that hold other
 * controls. A concrete subclass supplies each one. UiModelDescriptor reads Panel for its layout
 * container and for each grid line, and GroupSeparator or GradientGroupSeparator for group
 * headers.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Panels and other containers.
	/// </summary>
	public abstract class UiContainersFactory
	{
		/// <summary>
		/// UiModelDescriptor reads this for the layout container and again for every one-pixel grid
		/// line, and places each result separately, so each read must give a control of its own.
		/// </summary>
		public abstract IUiContainer Panel { get; }

		public abstract IUiInputContainer InputContainer { get; }

		public abstract IUiSplitContainer SplitControl { get; }

		/// <summary>
		/// UiModelDescriptor uses this for a UiModelGradientGroupSeparator and GroupSeparator for
		/// any other separator.
		/// </summary>
		public abstract IUiGroupSeparator GradientGroupSeparator { get; }

		/// <summary>
		/// A plain captioned line heading a group.
		/// </summary>
		public abstract IUiGroupSeparator GroupSeparator { get; }

		public abstract IUiPageFrameControl PageFrame { get; }

		public abstract IUiFocusContainer FocusContainer { get; }

		public abstract IUiFocusBorderContainer CustomBorderPanel { get; }

		public abstract IUiContainer CommandsPanel { get; }

		public abstract IUiEditContainer EditContainer { get; }

		public abstract IUiContainer BindablePanel { get; }

		public abstract IUiInputContainer TableLayoutGrid { get; }

		public abstract IUiContainer DataPanel { get; }
	}
}
